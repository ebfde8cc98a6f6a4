/*
 * Writes an object's ToString text to the console's standard output.
 */
using System;
using UnityEngine;
class ODebug
{

    public static void Log(System.Object obj)
    {
        Console.Out.WriteLine(obj.ToString());
    }
}
