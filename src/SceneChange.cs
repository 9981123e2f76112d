/*
 * Menu button handlers that play a shared click sound, then wait 0.2 seconds in a coroutine before
 * loading a named scene or quitting, so the click can be heard first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneChange : MonoBehaviour
{
    /// <summary>
    /// Click sound played by every handler before its delayed action.
    /// </summary>
    public AudioSource Button;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MainScene()
    {
        Button.Play();
        StartCoroutine(GameStart());
    }

    public void StartGame()
    {
        Button.Play();
        StartCoroutine(PlayGame());
    }

    public void Credits()
    {
        Button.Play();
        StartCoroutine(CreditDue());
    }

    public void Exit()
    {
        Button.Play();
        StartCoroutine(Exiting());
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so with Time.timeScale at zero this wait and the ones
    /// below would never finish.
    /// </summary>
    private IEnumerator GameStart()
    {
        yield return new WaitForSeconds(.2f);
        SceneManager.LoadScene("MainMenu");
    }

    private IEnumerator Exiting()
    {
        yield return new WaitForSeconds(.2f);
        Application.Quit();
    }
    private IEnumerator PlayGame()
    {
        yield return new WaitForSeconds(.2f);
        SceneManager.LoadScene("SampleScene");
    }

    private IEnumerator CreditDue()
    {
        yield return new WaitForSeconds(.2f);
        SceneManager.LoadScene("Credits");
    }
}
