// Stand-in for EasySDK, the phone platform SDK: each call prints what the phone would do.
using System;
using UnityEngine;

public class EasySDK
{
    public static void CallShare(string text)
    {
        Console.WriteLine("share: " + text);
    }

    public static void CallFeedBack()
    {
        Console.WriteLine("feedback opens");
    }

    public static void CallExit()
    {
        Console.WriteLine("exit");
        Application.Quit();
    }
}
