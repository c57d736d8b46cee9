using System;
using System.Collections.Generic;
using Xunit;

[Collection("Engine")]
public class ComboRowTests
{
    [Fact]
    public void ForceTimerModelRoundTrip()
    {
        var list = new List<ForceTimerModel> {
            new ForceTimerModel { ComponentID = "combo_mode", StartDate = new DateTime(2018, 6, 1, 8, 30, 0), EndDate = new DateTime(2018, 6, 3), Value = "2" } };
        var back = ForceTimerModel.FromJSON(ForceTimerModel.ToJSON(list));
        Assert.Equal(ForceTimerModel.ToJSON(list), ForceTimerModel.ToJSON(back));
        Assert.Equal(new DateTime(2018, 6, 1, 8, 30, 0), back[0].StartDate);
    }

    [Theory]
    [InlineData("[{\"componentId\":\"c\",\"startDate\":\"2018-06-01T00:00:00\",\"value\":\"1\"}]")]
    [InlineData("[{\"componentId\":\"c\",\"startDate\":\"June\",\"endDate\":\"2018-06-01T00:00:00\",\"value\":\"1\"}]")]
    [InlineData("{\"componentId\":\"c\"}")]
    [InlineData("[{")]
    public void ForceTimerModelRejectsBadJson(string json)
    {
        Assert.Empty(ForceTimerModel.FromJSON(json));
    }
}
