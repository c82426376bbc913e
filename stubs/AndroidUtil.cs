// Stand-in for the game's bridge to its Android activity, which this machine lacks. It is compiled
// into the game's assembly. No activity takes the exit, so the game shows its own exit dialog.
using UnityEngine;

public class AndroidUtil
{
    private static AndroidUtil _instance;

    public static AndroidUtil Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidUtil();
            }
            return _instance;
        }
    }

    public int OnExit()
    {
        return 0;
    }

    public void OnFinish()
    {
        Application.Quit();
    }
}
