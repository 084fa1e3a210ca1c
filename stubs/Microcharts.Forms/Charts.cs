// Stand-in for Microcharts and Microcharts.Forms (no registry here serves them): a chart keeps
// its entries; drawing them is a renderer's work and does not run here.
using System;
using System.Collections.Generic;
using SkiaSharp;
using Xamarin.Forms;

namespace Microcharts
{
    public class Entry
    {
        public Entry(float value)
        {
            Value = value;
        }

        public float Value { get; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<Entry> Entries { get; set; }
        public bool IsAnimated { get; set; }
        public TimeSpan AnimationDuration { get; set; }
    }

    public class DonutChart : Chart
    {
    }
}

namespace Microcharts.Forms
{
    public class ChartView : View
    {
        public Chart Chart { get; set; }
    }
}
