/*
 * Offers profiler-style sample calls that do nothing, a fixed zero asset count, and a direct call
 * to Application.Quit.
 */
using System;
using UnityEngine;

public class MyProfiler
{
    public static void BeginSample(string name)
    {

    }

    public static void BeginSample(string name, UnityEngine.Object targetObject)
    {

    }

    public static void EndSample()
    {

    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    public static int GetAssetCount()
    {
        return 0;
    }
}
