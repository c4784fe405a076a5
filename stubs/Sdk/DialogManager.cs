// Stand-in for the native dialog plugin (DialogManager): prints each device dialog; open dialogs wait in order until Press answers the oldest.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager
{
    class Open
    {
        public string message;
        public Action<bool> callback;
    }

    public static DialogManager Instance = new DialogManager();
    readonly Queue<Open> open = new Queue<Open>();
    string decide = "OK", cancel = "Cancel", close = "Close";

    public int OpenCount
    {
        get { return open.Count; }
    }

    public string Top
    {
        get { return open.Count > 0 ? open.Peek().message : null; }
    }

    public void SetLabel(string decide, string cancel, string close)
    {
        this.decide = decide;
        this.cancel = cancel;
        this.close = close;
    }

    public void ShowSubmitDialog(string message, Action<bool> callback)
    {
        Show(message, close, callback);
    }

    public void ShowSelectDialog(string message, Action<bool> callback)
    {
        Show(message, decide + " / " + cancel, callback);
    }

    void Show(string message, string buttons, Action<bool> callback)
    {
        Debug.Log("[Dialog] " + message + " [" + buttons + "]");
        open.Enqueue(new Open { message = message, callback = callback });
    }

    public bool Press(bool ok)
    {
        if (open.Count == 0)
        {
            return false;
        }
        Open dialog = open.Dequeue();
        Debug.Log("[Dialog] pressed " + (ok ? "ok" : "cancel"));
        if (dialog.callback != null)
        {
            dialog.callback(ok);
        }
        return true;
    }
}
