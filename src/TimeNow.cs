/*
 * Holds a date and time as separate integer fields. asDateTime builds a DateTime from them and
 * throws if any field is out of range.
 */
using UnityEngine;
using System;

public struct TimeNow
{
    public int year;
    public int mounth;
    public int day;

    public int hh;
    public int mm;
    public int ss;

    public System.DateTime asDateTime
    {
        get 
        {
            return new System.DateTime(year, mounth, day, hh, mm, ss);
        }
    }
}
