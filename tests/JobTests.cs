/*
 * Drives the app's Scene through its text commands, as a user would, and checks what each screen
 * shows. Tap finds a shown label's number and sends "tap n", Type fills the numbered input fields,
 * and Show returns the screen as lines that the tests compare. Some tests redirect Console output
 * to catch alerts and purchase results, and one resets a static field through reflection. Because
 * that output and static state are shared, parallel test runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GalsaNia.FridgeDoctor;
using GalsaNia.FridgeDoctor.MFS;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job: each builds the Scene, taps and types as a user would, and reads the screen.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The five main menu labels, in the order the menu numbers them 1 to 5.
    /// </summary>
    static readonly string[] Features =
    {
        "Pressure Temperature Chart", "Mechanical Fault Finding", "Electrical Fault Finding",
        "Refrigeration Fault Finding", "Unit Conversion"
    };

    internal static List<string> Tap(Scene scene, string label)
    {
        // Matches a line such as "[3] Electrical Fault Finding" by its label; First throws if no
        // shown line carries that label, so a missing button fails the test here.
        string line = scene.Show().First(l => l.StartsWith("[") && l.EndsWith("] " + label));
        // Cuts out the text between the brackets: for "[3] Electrical Fault Finding", IndexOf(']')
        // is 2, so Substring(1, 1) gives "3" and the command is "tap 3".
        return scene.Run("tap " + line.Substring(1, line.IndexOf(']') - 1));
    }

    /// <summary>
    /// Builds the Scene and taps the labels in order, as a user opens a page.
    /// </summary>
    internal static Scene Open(params string[] labels)
    {
        var scene = new Scene();
        foreach (string label in labels)
            Tap(scene, label);
        return scene;
    }

    /// <summary>
    /// Values go to the input fields in order, numbered from 1, so the first value is sent as "type
    /// 1 ...". The screen is read once, after all the values are typed.
    /// </summary>
    internal static List<string> Type(Scene scene, params string[] values)
    {
        for (int i = 0; i < values.Length; i++)
            scene.Run(string.Format("type {0} {1}", i + 1, values[i]));
        return scene.Show();
    }

    /// <summary>
    /// Console.SetOut is process-wide, so every later write, alerts included, lands in this writer
    /// until another test replaces it.
    /// </summary>
    static StringWriter CaptureOutput()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        return output;
    }

    static List<string> Rows(List<string> chart)
    {
        // Keeps only the data rows: it drops every line before the header that starts with "°F",
        // then drops the header itself.
        return chart.SkipWhile(l => !l.StartsWith("°F")).Skip(1).ToList();
    }

    [Fact]
    public void StartShowsTheMenuAndEachFeatureOpensAndGoesBack()
    {
        var scene = new Scene();
        List<string> menu = scene.Show();

        // Only the first five menu lines are compared, because the menu may show more buttons than
        // the five features.
        Assert.Equal(Features.Select((f, i) => string.Format("[{0}] {1}", i + 1, f)), menu.Take(5));
        Assert.NotNull(IAPManager.Instance);
        foreach (string feature in Features)
        {
            List<string> screen = Tap(scene, feature);
            Assert.Contains(feature, screen);
            // Each feature page still shows its title but no longer shows the menu's "[1] feature"
            // button.
            Assert.DoesNotContain("[1] " + feature, screen);
            // Going Back must rebuild exactly the menu that was read at the start.
            Assert.Equal(menu, Tap(scene, "Back"));
        }
    }

    [Fact]
    public void ChartShowsEachRowAndReusesRowsForAnotherChart()
    {
        Scene scene = Open("Pressure Temperature Chart");

        List<string> chart = Tap(scene, "R134a");
        Assert.Equal(new[] { "Pressure Temperature Chart", "[1] Back", "Chart R134a", "°F  °C  PSIG  KPA" }, chart.Take(4));
        Assert.Equal(17, Rows(chart).Count);
        // The first R134a row wraps both pressures in red colour tags, while row 3 has plain
        // values.
        Assert.Equal("-40  -40.0  <color=#FF0000>-7.3</color>  <color=#FF0000>-50.3</color>", Rows(chart)[0]);
        Assert.Equal("-10  -23.3  1.9  13.1", Rows(chart)[3]);

        Tap(scene, "Back");
        chart = Tap(scene, "R407C");
        Assert.Contains("°F  °C  PSIG Vapour  PSIG Liquid", chart);
        Assert.Equal(8, Rows(chart).Count);
        Assert.Equal("120  48.9  265.7  298.6", Rows(chart)[7]);

        Tap(scene, "Back");
        // After R134a (17 rows) and R407C (8 rows), R134a shows 17 rows again, not 25, so rows
        // from earlier charts don't pile up.
        Assert.Equal(17, Rows(Tap(scene, "R134a")).Count);
    }

    [Theory]
    [InlineData("Mechanical Fault Finding", "mfs_entries")]
    [InlineData("Electrical Fault Finding", "efs_entries")]
    public void FaultFindingListsTheEntriesAndShowsOneAtATime(string feature, string file)
    {
        var scene = new Scene();
        // Reads the same file the screen lists, so each expected title and text comes from the
        // data itself.
        List<MFSData> data = JsonHelper.LoadJson<List<MFSData>>(file);
        Assert.Equal(3, data.Count);

        List<string> list = Tap(scene, feature);
        // Entries are numbered from 2 because the page's Back button takes 1.
        Assert.Equal(new[] { "[1] Back", feature }.Concat(data.Select((d, i) => string.Format("[{0}] {1}", i + 2, d.title))), list);

        foreach (MFSData d in data)
        {
            // An entry page shows item 0 as text, item 1's texts as "• " bullets, and then item 2
            // as text.
            var expected = new List<string> { "[1] Back", feature, d.title, d.items[0].text };
            expected.AddRange(d.items[1].texts.Select(t => "• " + t));
            expected.Add(d.items[2].text);
            Assert.Equal(expected, Tap(scene, d.title));
            Tap(scene, "Back");
        }
    }

    [Fact]
    public void RefrigerationShowsItemThreeAsTextOrBulletsAndEntryTwelveItsExtraItems()
    {
        var scene = new Scene();
        List<string> list = Tap(scene, "Refrigeration Fault Finding");
        // A disclaimer line from the localised strings sits between the title and the entry
        // buttons.
        Assert.Equal(new[] { "[1] Back", "Refrigeration Fault Finding", FDLocalization.Misc_Lang["uc_disclaimer"].ToString(),
            "[2] Low suction pressure", "[3] High head pressure", "[4] Undercharged system" }, list);

        List<string> text = Tap(scene, "Low suction pressure");
        // Here the third item is plain text: its heading is the second-to-last line and its text
        // is the last.
        Assert.Equal(new[] { "Low suction pressure", "Possible causes:" }, new[] { text[2], text[^2] });
        Assert.StartsWith("A restriction in the liquid line", text[^1]);

        Tap(scene, "Back");
        List<string> bullets = Tap(scene, "High head pressure");
        // Here the third item is a bullet list instead, and the plain text of the first entry must
        // not carry over.
        Assert.Equal(new[] { "Possible causes:", "• Dirty or blocked condenser.", "• Air or other non-condensable gas in the system.",
            "• Too much refrigerant in the system." }, bullets.Skip(bullets.Count - 4));
        Assert.DoesNotContain(bullets, l => l.StartsWith("A restriction"));

        Tap(scene, "Back");
        List<string> twelve = Tap(scene, "Undercharged system");
        Assert.Equal(new[] { "Before charging:", "Find and repair the leak, evacuate the system, then charge it by weight to the amount on the rating plate." },
            twelve.Skip(twelve.Count - 2));

        Tap(scene, "Back");
        // Reopening an entry gives the same lines as the first visit.
        Assert.Equal(text, Tap(scene, "Low suction pressure"));
    }

    [Fact]
    public void OneValueConvertsWithFourDecimalsAndAlertsWhenEmpty()
    {
        var output = CaptureOutput();
        Scene scene = Open("Unit Conversion", "Temperature", "Celsius to Fahrenheit");

        Type(scene, "100");
        // 100 °C converts to 212 °F, shown with four decimals and followed by the unit line.
        Assert.Equal(new[] { "[2] Convert", "212.0000", "°F" }, Tap(scene, "Convert").TakeLast(3));
        // Typing an empty value leaves the last result on screen.
        Assert.Equal(new[] { "[2] Convert", "212.0000" }, Type(scene, "").TakeLast(2));
        Assert.Equal(new[] { "[2] Convert", "212.0000" }, Tap(scene, "Convert").TakeLast(2));
        // A lone "-" is rejected like an empty value: the result stays 212.0000 and a second alert
        // is written.
        Type(scene, "-");
        Assert.Equal(new[] { "[2] Convert", "212.0000" }, Tap(scene, "Convert").TakeLast(2));
        // Exactly two alerts are expected, one for the empty value and one for "-".
        Assert.Equal(string.Concat(Enumerable.Repeat("Alert" + Environment.NewLine + "Please enter a value" + Environment.NewLine, 2)), output.ToString());

        Assert.Contains("[2] Celsius to Fahrenheit", Tap(scene, "Back"));
        Assert.Contains("[2] Temperature", Tap(scene, "Back"));
    }

    [Fact]
    public void FormulasTakeTwoThreeAndFourInputsWithInfoAndBack()
    {
        var output = CaptureOutput();
        Scene scene = Open("Unit Conversion", "Electrical", "Ohm's Law", "Current");

        Type(scene, "230");
        // With only one of the two inputs filled, the Convert button stays the last line, so no
        // result is appended and an alert is written.
        Assert.Equal("[3] Convert", Tap(scene, "Convert").Last());
        Assert.StartsWith("Alert", output.ToString());
        Type(scene, "230", ".");
        Assert.Equal("[3] Convert", Tap(scene, "Convert").Last());
        Type(scene, "230", "46");
        // 230 / 46 = 5, shown with no decimal places, then the unit A.
        Assert.Equal(new[] { "5", "A" }, Tap(scene, "Convert").TakeLast(2));

        Assert.StartsWith("V = I × R", Tap(scene, "Info").Last());
        // Input fields show as "{n} value", so the 46 typed into field 2 survives a visit to Info.
        Assert.Contains("{2} 46", Tap(scene, "Back"));
        Assert.Contains("[3] Current", Tap(scene, "Back"));
        Tap(scene, "Back");
        Tap(scene, "Power");
        Tap(scene, "Power with power factor");
        // 230 × 10 × 0.8 = 1840 W.
        Type(scene, "230", "10", "0.8");
        Assert.Equal(new[] { "1840", "W" }, Tap(scene, "Convert").TakeLast(2));

        Tap(scene, "Back");
        Tap(scene, "Back");
        Tap(scene, "Back");
        List<string> heat = Tap(scene, "Heat Load");
        // Heat Load has four input fields and no Info button.
        Assert.Equal(4, heat.Count(l => l.StartsWith("{")));
        Assert.DoesNotContain("[2] Info", heat);
        Type(scene, "0.5", "4.18", "7", "12");
        // 0.5 × 4.18 × (12 − 7) gives the 10.45 kW that is checked.
        Assert.Equal(new[] { "10.45", "kW" }, Tap(scene, "Convert").TakeLast(2));
        Assert.Contains("[6] Heat Load", Tap(scene, "Back"));
    }

    [Fact]
    public void UnlockAllIsUnpaidUntilTheTestPaysForIt()
    {
        // The store keeps the listener of the app's first start; this test starts the app anew.
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        var output = CaptureOutput();
        var scene = new Scene();

        // No purchase is paid yet, so the first tap writes "Unlock all: False".
        Tap(scene, "Unlock all");
        // Makes the next purchase succeed, so the second tap writes "Unlock all: True".
        UnityPurchasing.PayNextPurchase();
        Tap(scene, "Unlock all");

        Assert.Equal("Unlock all: False" + Environment.NewLine + "Unlock all: True" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void PushWithUnlockDataRaisesTheEventAndStoresItWhenOpened()
    {
        var scene = new Scene();
        var raised = new List<string>();
        // The handler records each key and day count that the event passes.
        PushNotifManager.OnPushNotifReceivedData_Unlocked30Days = (key, days) => raised.Add(key + " " + days);

        scene.Run("notify Free month unlock_for_30days=30");
        // A notification with no key=value data must not raise the event.
        scene.Run("notify Plain news");

        Assert.Equal(new[] { "unlock_for_30days 30" }, raised);
        // The day count is also saved in PlayerPrefs under the key, with a readable date-time
        // stored next to it.
        Assert.Equal(30, PlayerPrefs.GetInt("unlock_for_30days"));
        Assert.True(DateTime.TryParse(PlayerPrefs.GetString("unlock_for_30days_datetime"), out _));
    }
}
