/*
 * One bar segment: a numeric value and an RGBA colour string. The constructor that takes only a
 * colour draws a random whole value from 0 to 999, using one Random shared by all instances.
 */
using System;
using UnityEngine;
using VoxelBusters.Utility;

namespace GarvoTix.libs.Charts
{
    public class BarItem
    {
        public double _value = 0.0f;
        public string _color = "FFFFFF80"; //By default Transparent White  
        private static System.Random _rand = new System.Random();

        public BarItem(double value, string color = "FFFFFF80")
        {
            _value = value;
            _color = color;
        }

        public BarItem(string color = "FFFFFF80")
        {
            _value = Convert.ToDouble(_rand.Next(1000).ToString());
            _color = color;
        }


    }
}
