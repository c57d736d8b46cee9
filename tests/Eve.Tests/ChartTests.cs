/*
 * Checks the JSON the chart models write: a composed chart with axis, bars and a line, axis labels
 * that step below zero, a bar chart's colors, total and layout, and how line and area points are
 * spread. Every number comes out as a JSON string, so the tests compare text. The constructor
 * switches to a culture with a decimal comma and Dispose undoes it, which proves the writers
 * format numbers with "." whatever the current culture is.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Assets.ms.Models.Chart.ChartModel;
using GarvoTix.libs.Charts;
using Xunit;

public class ChartTests : IDisposable
{
    /// <summary>
    /// The culture in force before the test, put back in Dispose so the comma culture does not leak
    /// into later tests on this thread.
    /// </summary>
    readonly CultureInfo _culture = CultureInfo.CurrentCulture;

    // A culture with a decimal comma: the charts must still write "."
    public ChartTests()
    {
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = comma;
    }

    public void Dispose() { CultureInfo.CurrentCulture = _culture; }

    static JsonElement Parse(string json) { return JsonDocument.Parse(json).RootElement; }

    static string[] Strings(JsonElement array, string key = null)
    {
        // Reads each element, or its key property when a key is given, as a string; GetString
        // throws on a value that is not a JSON string, so this also checks that numbers are
        // written quoted.
        return array.EnumerateArray().Select(e => (key == null ? e : e.GetProperty(key)).GetString()).ToArray();
    }

    [Fact]
    public void DrawGraphicComposesAxisBarsAndLinesByLayer()
    {
        var chart = new ChartModel();
        chart.AddChartItem(new ChartLineModel(0, 100, new List<double> { 10, 55.5, 90 }, "00FF00FF"));
        var bar = new EnergyBar();
        bar.AddEnergy(10, 20, 30);
        chart.AddChartItem(new ChartBarModel(0, 100, new List<Bar> { bar }));
        chart.AddChartItem(new ChartAxisModel(0, 100, "kWh", "FF0000FF", "88888844", "FFFFFFFF",
            EAxisXType.Hours, 0, 4, 12, new DateTime(2020, 1, 1, 22, 0, 0)));

        JsonElement json = Parse(chart.DrawGraphic());

        JsonElement data = json.GetProperty("data");
        // Items were added as line, bar, axis, yet the output lists the bar ("column", with
        // "bars"), the axis ("mixedline", with its colors) and the line ("line", with "points"),
        // so DrawGraphic orders by layer, not by insertion.
        Assert.Equal(new[] { "column", "mixedline", "line" }, Strings(data, "type"));
        // The axis color twice, then the grid color four times.
        Assert.Equal(new[] { "FF0000FF", "FF0000FF", "88888844", "88888844", "88888844", "88888844" }, Strings(data[1].GetProperty("colors")));
        Assert.Equal(new[] { "10", "20", "30" }, Strings(data[0].GetProperty("bars")[0].GetProperty("steps")));
        // 55.5 keeps its "." under the comma culture.
        Assert.Equal("55.5", data[2].GetProperty("points")[1].GetProperty("y").GetString());

        JsonElement[] texts = json.GetProperty("text").EnumerateArray().ToArray();
        // In order: the bar total "60 " (10 + 20 + 30, a space and an empty unit), y labels 0 to
        // 80 in steps of 20, hour labels from 22:00 over 0 to 4 hours wrapping past midnight, the
        // unit, and a last empty text.
        Assert.Equal(new[] { "60 ", "0", "20", "40", "60", "80", "22", "23", "00", "01", "02", "kWh", "" }, texts.Select(t => t.GetProperty("name").GetString()));
        // Label "20" sits at y = (20 - 0) / (100 - 0) = 0.2.
        Assert.Equal("0.2", texts[2].GetProperty("y").GetString());
        // "23" is the second of five hour labels, at x = 1 / 4 = 0.25, and pt is the 12 passed to
        // the axis.
        Assert.Equal("0.25", texts[7].GetProperty("x").GetString());
        Assert.Equal("12", texts[7].GetProperty("pt").GetString());
        // The last, empty text carries the line's color.
        Assert.Equal("00FF00FF", texts[12].GetProperty("rgba").GetString());
    }

    [Fact]
    public void AxisLabelsStepsBelowZero()
    {
        var axis = new ChartAxisModel(-50, 50, "", "FF0000FF", "88888844", "FFFFFFFF",
            EAxisXType.Days, 0, 2, 12, new DateTime(2020, 1, 30)).Axis;

        JsonElement texts = Parse("[" + axis.toJSONText() + "]");

        // Labels go up from 0 by 20 to 40, then down to -40, all within -50..50; day labels start
        // at January 30 and run over 0 to 2 days, so they roll into the next month as 30, 31, 01.
        Assert.Equal(new[] { "0", "20", "40", "-20", "-40", "30", "31", "01", "" }, Strings(texts, "name"));
        // "-20" sits at y = (-20 + 50) / (50 + 50) = 0.3.
        Assert.Equal("0.3", texts[3].GetProperty("y").GetString());
    }

    [Fact]
    public void BarChartWithEnergyBarJson()
    {
        var chart = new BarChart();
        chart.setMinMax(-10, 100);
        chart.setBackgroundRGBAColor("11223344");
        chart.unitMeasure = "kWh";
        var bar = new EnergyBar();
        bar.AddEnergy(1.5, 2, 3.5);
        chart.Add(bar);

        JsonElement json = Parse(chart.toJSONString());
        JsonElement text = Parse(chart.toJSONText());

        // The negative minimum is written as "-10".
        Assert.Equal("-10", json.GetProperty("min").GetString());
        Assert.Equal("11223344", json.GetProperty("bg_rgba").GetString());
        JsonElement b = json.GetProperty("bars")[0];
        Assert.Equal(new[] { "1.5", "2", "3.5" }, Strings(b.GetProperty("steps")));
        // Each step of the bar gets its own color, in the order of the steps.
        Assert.Equal(new[] { "FF0000FF", "ff7e00FF", "ffde00FF" }, Strings(b.GetProperty("rgba")));
        // The sum 1.5 + 2 + 3.5 = 7, followed by the unit.
        Assert.Equal("7 kWh", text.GetProperty("name").GetString());

        chart.makeDistribution(new List<double> { 5, 6 }, 0.25, 0.125);
        json = Parse(chart.toJSONString());
        Assert.Equal(new[] { "0.25", "0.25" }, Strings(json.GetProperty("bars"), "w"));
        // Each bar is 0.25 wide and starts one width plus the 0.125 gap after the one before it: x
        // = 0, then 0.375.
        Assert.Equal(new[] { "0", "0.375" }, Strings(json.GetProperty("bars"), "x"));
    }

    [Fact]
    public void LineAndAreaChartJson()
    {
        var line = new LineChart();
        line.setRGBAColor("00FF0080");
        line.makeDistribution(new List<double> { 1, 2.25, 3 });
        var area = new AreaChart();
        area.setRGBAColor("0000FF80");
        area.makeDistribution(new List<double> { 4, 5 });

        JsonElement l = Parse(line.toJSONString());
        JsonElement a = Parse(area.toJSONString());

        Assert.Equal("00FF0080", l.GetProperty("rgba").GetString());
        // Three points are spread over x as i / 3 and written to four decimals: 0, 0.3333, 0.6667;
        // the area's two points give 0 and 0.5.
        Assert.Equal(new[] { "0", "0.3333", "0.6667" }, Strings(l.GetProperty("points"), "x"));
        Assert.Equal(new[] { "1", "2.25", "3" }, Strings(l.GetProperty("points"), "y"));
        Assert.Equal("arealine", a.GetProperty("type").GetString());
        Assert.Equal(new[] { "0", "0.5" }, Strings(a.GetProperty("points"), "x"));
        Assert.Equal(new[] { "4", "5" }, Strings(a.GetProperty("points"), "y"));
        Assert.Contains("\"rgba\":\"0000FF80\"", area.toJSONString());

        // Shifting in 4 drops the oldest value and appends 4, so 1, 2.25, 3 become 2.25, 3, 4,
        // while x stays the same.
        line.shiftValues(4);
        l = Parse(line.toJSONString());
        Assert.Equal(new[] { "0", "0.3333", "0.6667" }, Strings(l.GetProperty("points"), "x"));
        Assert.Equal(new[] { "2.25", "3", "4" }, Strings(l.GetProperty("points"), "y"));
    }
}
