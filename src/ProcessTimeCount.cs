/*
 * Times a callback by comparing DateTime.Now before and after it, and returns the elapsed
 * milliseconds.
 */
using UnityEngine;
using System;

public class ProcessTimeCount
{
    public  delegate void func();


    public static double check(func f)
    {
        DateTime before = DateTime.Now;


        f();
        TimeSpan span = DateTime.Now - before;

        return span.TotalMilliseconds;
    }
}
