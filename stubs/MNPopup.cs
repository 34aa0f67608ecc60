// Stand-in for the native popup plug-in (MNPopup): Show writes the title and message to standard
// output, as the screen would show them.
using System;

public class MNPopup
{
    readonly string title;
    readonly string message;

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public MNPopup AddAction(string text, Action callback)
    {
        return this;
    }

    public MNPopup AddDismissListener(Action callback)
    {
        return this;
    }

    public void Show()
    {
        Console.WriteLine(title);
        Console.WriteLine(message);
    }
}
