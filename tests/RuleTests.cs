/*
 * Checks the rules that the screen tests rest on. Each conversion family is checked in both
 * directions through Converter.Convert, the two-input electrical formulas are checked through the
 * Scene using JobTests' helpers, and a chart with no data file is expected to throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalsaNia.FridgeDoctor;
using GalsaNia.FridgeDoctor.PT;
using GalsaNia.FridgeDoctor.UC;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: each conversion family both ways, each formula, and a chart
/// with no file.
/// </summary>
public class RuleTests
{
    [Theory]
    [InlineData(UCUnit.Celsius, UCUnit.Fahrenheit, 100f, 212f)]
    [InlineData(UCUnit.Fahrenheit, UCUnit.Celsius, -40f, -40f)]
    [InlineData(UCUnit.PSI, UCUnit.KiloPascal, 30f, 206.8427f)]
    [InlineData(UCUnit.KiloPascal, UCUnit.PSI, 206.8427f, 30f)]
    [InlineData(UCUnit.Bar, UCUnit.KiloPascal, 2.5f, 250f)]
    [InlineData(UCUnit.TonOfRefrigeration, UCUnit.KiloWatt, 2f, 7.033706f)]
    [InlineData(UCUnit.KiloWatt, UCUnit.BTUPerHour, 1f, 3412.142f)]
    [InlineData(UCUnit.BTUPerHour, UCUnit.TonOfRefrigeration, 12000f, 1f)]
    public void ConvertsEachFamilyBothWays(UCUnit from, UCUnit to, float value, float expected)
    {
        // The values are compared within 0.001, for example 30 psi × 6.894757 ≈ 206.8427 kPa.
        Assert.Equal(expected, Converter.Convert(from, to, value), 0.001f);
    }

    [Theory]
    [InlineData("Ohm's Law", "Voltage", "2", "115", "230")]
    [InlineData("Ohm's Law", "Resistance", "230", "5", "46")]
    [InlineData("Power", "Power", "230", "10", "2300")]
    public void EachTwoInputFormulaFollowsItsResultUnit(string group, string formula, string a, string b, string result)
    {
        Scene scene = JobTests.Open("Unit Conversion", "Electrical", group, formula);
        JobTests.Type(scene, a, b);

        // The result is the second-to-last line, because the unit line follows it.
        Assert.Equal(result, JobTests.Tap(scene, "Convert")[^2]);
    }

    [Fact]
    public void AChartWithNoFileFailsOnItsMissingText()
    {
        // No data file exists for "R22", and the load is expected to throw NullReferenceException.
        Assert.Throws<NullReferenceException>(() => JsonHelper.LoadJson<List<PtData>>("R22", false));
    }
}
