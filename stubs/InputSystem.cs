// Stand-in for Unity's Input System, not the package.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem;

public class InputAction
{
    static readonly List<InputAction> all = new();
    public readonly string name, path;
    bool enabled;
    public event Action<CallbackContext> performed;

    public InputAction(string name, string binding)
    {
        this.name = name;
        path = binding;
        all.Add(this);
    }

    public void Enable() => enabled = true;

    public void Disable() => enabled = false;

    // Host-only: presses that control.
    public static void Press(string path)
    {
        foreach (var action in all.Where(a => a.enabled && a.path == path).ToList())
        {
            // The context here is empty, while Unity's carries the control, phase and value.
            action.performed?.Invoke(new CallbackContext());
        }
    }

    public struct CallbackContext
    {
    }
}
