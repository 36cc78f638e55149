/*
 * Holds a shared constant that converts degrees to radians.
 */
using System;
using Debugger;

public static class MapMakerConfig
{
    //度转弧度
    public static double    retate                      = Math.PI/180.0;            //度转弧度
}
