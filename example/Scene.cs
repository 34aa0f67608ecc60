// The scene's part, as the Unity player loads it: builds the objects that the app's scene holds under
// a root that stays inactive until their serialized fields and buttons are wired, then activates it,
// so that OnEnable and Start find their fields set. Show and Run read and tap the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalsaNia.FridgeDoctor;
using GalsaNia.FridgeDoctor.EFS;
using GalsaNia.FridgeDoctor.Managers;
using GalsaNia.FridgeDoctor.MFS;
using GalsaNia.FridgeDoctor.PT;
using GalsaNia.FridgeDoctor.RFE;
using GalsaNia.FridgeDoctor.UC;
using MaterialUI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Scene
{
    public readonly GameObject Root = new GameObject("Scene");
    /// <summary>
    /// Each Show fills both lists in printing order and clears them first, so the 1-based N of "tap
    /// N" and "type N" indexes the screen printed last.
    /// </summary>
    public readonly List<Button> Buttons = new List<Button>();
    public readonly List<TMP_InputField> Inputs = new List<TMP_InputField>();

    /// <summary>
    /// The menu and Back button lambdas read this field when they are clicked, not when they are
    /// built.
    /// </summary>
    private ScreenManager screenManager;

    public Scene()
    {
        // While Root is inactive, AddComponent enables nothing, so no OnEnable or Start runs
        // before Wire has set the fields; without this, the scripts would start with null fields.
        Root.SetActive(false);

        // There are six pages: 0 is the menu, and 1 to 5 are the features in the order Menu
        // numbers them; only page 0 starts active.
        ScreenView app = Pages(Root.transform, 6);
        screenManager = app.gameObject.AddComponent<ScreenManager>();
        Menu(app.screens[0].transform);
        Chart(app.screens[1]);
        FaultFinding<MechanicalFS>(app.screens[2]);
        FaultFinding<ElectricalFS>(app.screens[3]);
        Refrigeration(app.screens[4]);
        Conversion(app.screens[5]);
        // These sit directly under Root, after the app's pages, so on activation their OnEnable
        // and Start run after the app's ScreenView and its active page have been enabled.
        Add(Root.transform, "IAPManager").AddComponent<IAPManager>();
        Add(Root.transform, "PushNotifManager").AddComponent<PushNotifManager>();

        // Activation walks the tree depth first, running each object's components and then its
        // children. Pages 1 to 5 are inactive, so their scripts get OnEnable and Start only when
        // that page becomes active.
        Root.SetActive(true);
    }

    /// <summary>
    /// Every text in an object active in the hierarchy, in hierarchy order; a button as "[N] label",
    /// an input field as "{N} value".
    /// </summary>
    public List<string> Show()
    {
        Buttons.Clear();
        Inputs.Clear();
        var lines = new List<string>();
        Show(Root.transform, lines);
        return lines;
    }

    /// <summary>
    /// "tap N", "type N [TEXT]" or "notify BODY [key=value ...]"; returns the screen after it.
    /// </summary>
    public List<string> Run(string command)
    {
        // An empty or unknown command matches no case and only prints the screen again.
        string[] words = command.Split(' ');
        switch (words[0])
        {
            case "tap":
                // N is 1-based, as printed; a word that isn't a number makes int.Parse throw, and
                // an N out of range throws from the list indexer.
                Buttons[int.Parse(words[1]) - 1].onClick.Invoke();
                break;
            case "type":
                // Splitting into at most three parts keeps the spaces in TEXT: "type 2 1 500" sets
                // input 2 to "1 500". With no TEXT the value is empty. Setting text raises the
                // field's onValueChanged.
                Inputs[int.Parse(words[1]) - 1].text = command.Split(' ', 3).ElementAtOrDefault(2) ?? string.Empty;
                break;
            case "notify":
                // Words containing '=' become additionalData, split at the first '=' only, so
                // "a=b=c" gives key "a" and value "b=c"; a repeated key makes ToDictionary throw.
                var data = words.Skip(1).Where(w => w.Contains('=')).Select(w => w.Split('=', 2)).ToDictionary(p => p[0], p => (object)p[1]);
                // The other words, joined by single spaces, form the body: "notify Hi there
                // days=30" gives body "Hi there" and data {days: "30"}, whose value is a string.
                // With no pair the data is null. Opened is true, so both handlers run.
                OneSignal.Deliver(string.Join(" ", words.Skip(1).Where(w => !w.Contains('='))), data.Count > 0 ? data : null, true);
                break;
        }

        return Show();
    }

    private void Show(Transform t, List<string> lines)
    {
        // An inactive object hides its whole subtree, which is how only the current page of each
        // ScreenView prints.
        if (!t.gameObject.activeInHierarchy)
            return;

        var button = t.GetComponent<Button>();
        if (button != null)
        {
            Buttons.Add(button);
            lines.Add(string.Format("[{0}] {1}", Buttons.Count, t.GetChild(0).GetComponent<TextMeshProUGUI>().text));
            // A button's label is its child 0's text; returning here keeps that label from
            // printing twice and skips the button's children.
            return;
        }

        var input = t.GetComponent<TMP_InputField>();
        if (input != null)
        {
            Inputs.Add(input);
            // The doubled braces print literal braces, so the third field shows as "{3} value".
            // There is no return, so the field's own text and children still print.
            lines.Add(string.Format("{{{0}}} {1}", Inputs.Count, input.text));
        }

        var text = t.GetComponent<TextMeshProUGUI>();
        // Empty texts are skipped, so the blank labels the builders leave print only once a script
        // fills them.
        if (text != null && !string.IsNullOrEmpty(text.text))
            lines.Add(Line(text));

        // A row of plain texts, such as a chart row, shows on one line.
        var cells = Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).ToList();
        // This is checked before walking the children: a node whose two or more children are all
        // text leaves prints them joined on one line, empty cells included, as the DataEntry row's
        // four texts do.
        if (cells.Count > 1 && cells.All(c => c.childCount == 0 && c.GetComponent<TextMeshProUGUI>() != null))
        {
            lines.Add(string.Join("  ", cells.Select(c => Line(c.GetComponent<TextMeshProUGUI>()))));
            return;
        }

        foreach (Transform child in cells)
            Show(child, lines);
    }

    /// <summary>
    /// A text that is not white shows with its colour, as TextMesh Pro's rich text writes it.
    /// </summary>
    private static string Line(TextMeshProUGUI text)
    {
        Color c = text.color;
        // Each channel is truncated, not rounded, so 0.5 gives 127, which is hex 7F. Alpha is
        // dropped, so only 1, 1, 1 counts as white.
        string hex = string.Format("#{0:X2}{1:X2}{2:X2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
        return hex == "#FFFFFF" ? text.text : string.Format("<color={0}>{1}</color>", hex, text.text);
    }

    private void Menu(Transform page)
    {
        // This order sets both the button order and the page: feature i opens page i + 1, matching
        // the order in which the constructor fills pages 1 to 5.
        string[] features = { "ptc", "mfs", "efs", "rfe", "uc" };
        for (int i = 0; i < features.Length; i++)
        {
            // A copy is made on each pass because the for loop's i is one variable for all passes;
            // a lambda capturing i would read 5 on every click.
            int screen = i + 1;
            // Reading Misc_Lang loads misc_lang on first use, so building the first button
            // triggers the load.
            AddButton(page, FDLocalization.Misc_Lang["menu"][features[i]].ToString(), () => screenManager.GotoRightScreen(screen));
        }

        // IAPManager.Instance is read when the button is clicked, not while the scene is built.
        AddButton(page, "Unlock all", () => IAPManager.Instance.UnlockedAll(paid => Console.WriteLine("Unlock all: " + paid)));
        AddButton(page, "Restore purchases", () => IAPManager.Instance.RestorePurchases());
    }

    private void Chart(GameObject screen)
    {
        var pt = screen.AddComponent<PressureTemperature>();
        // Added before the inner pages, so it prints above whichever chart page is shown.
        TextMeshProUGUI headerTitle = AddText(screen.transform, "");
        ScreenView sv = Pages(screen.transform, 2);
        Transform list = sv.screens[0].transform, chart = sv.screens[1].transform;

        AddButton(list, "Back", () => screenManager.GotoLeftScreen(0));
        // A foreach variable is new on each pass, so each button loads its own refrigerant.
        foreach (string name in new[] { "R134a", "R407C" })
            AddButton(list, name, () => pt.LoadAndShow(name));

        // Back on the chart page changes only the chart's own ScreenView, switching it to its list
        // page.
        AddButton(chart, "Back", () => sv.Transition(0));
        TextMeshProUGUI title = AddText(chart, "");
        Transform header = Add(chart, "Header").transform;
        AddText(header, "°F");
        AddText(header, "°C");
        var sr = Add(chart, "ScrollRect").AddComponent<ScrollRect>();
        // The cast holds because every GameObject here is made with a RectTransform.
        sr.content = (RectTransform)Add(sr.transform, "Content").transform;

        // This is an inactive template: Show skips it, and its DataEntry gets no OnEnable or Start
        // while it stays inactive.
        GameObject row = Add(chart, "DataEntry", false);
        Wire(row.AddComponent<DataEntry>(), "_DF", AddText(row.transform, ""), "_DC", AddText(row.transform, ""),
            "_PSIG", AddText(row.transform, ""), "_KPA", AddText(row.transform, ""));
        // Wired last, once the template, pages and labels it points at exist; all of this happens
        // before Root activates.
        Wire(pt, "sr", sr, "dataTemplate", row, "sv", sv, "title", title, "header_title", headerTitle,
            "header_psig", AddText(header, ""), "header_kpa", AddText(header, ""));
    }

    private void FaultFinding<T>(GameObject screen) where T : MonoBehaviour, new()
    {
        var fs = screen.AddComponent<T>();
        ScreenView sv = Pages(screen.transform, 2);
        Transform list = sv.screens[0].transform, detail = sv.screens[1].transform;

        AddButton(list, "Back", () => screenManager.GotoLeftScreen(0));
        TextMeshProUGUI title1 = AddText(list, "");
        GameObject entry = Row<MFSEntry>(list, "title");

        AddButton(detail, "Back", () => sv.Transition(0));
        TextMeshProUGUI title2 = AddText(detail, "");
        var view = detail.gameObject.AddComponent<MFSViewEntry>();
        Wire(view, "title", AddText(detail, ""), "entry_id0", AddText(detail, ""));

        // The bullet template is inactive inside its own Bullets container, so Show skips it.
        GameObject bullet = Add(Add(detail, "Bullets").transform, "MFSBulletEntry", false);
        bullet.AddComponent<LayoutElement>();
        TextMeshProUGUI bulletText = AddText(bullet.transform, "• ");
        bulletText.gameObject.AddComponent<LayoutElement>();
        Wire(bullet.AddComponent<MFSBulletEntry>(), "myText", bulletText);

        // The view is wired in two calls around the bullet template; each Wire call sets only the
        // fields it names.
        Wire(view, "bulletEntriesTemplate", bullet, "entry_id2", AddText(detail, ""));
        // MechanicalFS and ElectricalFS both get these five field names, so each type must declare
        // all of them or Wire throws.
        Wire(fs, "sv", sv, "entryTemplate", entry, "viewEntry", view, "title1", title1, "title2", title2);
    }

    private void Refrigeration(GameObject screen)
    {
        var fe = screen.AddComponent<RefrigerationFE>();
        ScreenView sv = Pages(screen.transform, 2);
        Transform list = sv.screens[0].transform, detail = sv.screens[1].transform;

        AddButton(list, "Back", () => screenManager.GotoLeftScreen(0));
        Wire(fe, "sv", sv, "title1", AddText(list, ""), "disclaimer", AddText(list, ""), "entryTemplate", Row<RFEntry>(list, "title"));

        AddButton(detail, "Back", () => sv.Transition(0));
        var view = detail.gameObject.AddComponent<RFEViewEntry>();
        Wire(fe, "viewEntry", view, "title2", AddText(detail, ""));
        Wire(view, "title", AddText(detail, ""), "entry_id0", AddText(detail, ""),
            "bulletEntriesTemplate", RFEBullet(Add(detail, "Bullets").transform, "• ", false),
            "entry_id2", AddText(detail, ""),
            "entry_id3_bullet", RFEBullet(Add(detail, "Item3Bullets").transform, "• ", false));

        // Unlike the bullet templates, this entry is created active, directly on the detail page.
        GameObject id3Text = RFEBullet(detail, "", true);
        id3Text.transform.GetChild(0).gameObject.AddComponent<LayoutElement>();
        Wire(view, "entry_id3_text", id3Text, "entry_id4", AddText(detail, ""),
            "entry_id5_text", RFEBullet(Add(detail, "Item5").transform, "", true));
    }

    private void Conversion(GameObject screen)
    {
        var uc = screen.AddComponent<UnitConversion>();
        // The scripts of both input pages sit on the conversion screen itself, so they are enabled
        // with that screen, not with their pages.
        var single = screen.AddComponent<UCSingleInputConversion>();
        var multi = screen.AddComponent<UCMultipleInputConversion>();
        // Page 0 is the menu, page 1 the single-input page and page 2 the multi-input page.
        ScreenView sv = Pages(screen.transform, 3);

        Transform menu = sv.screens[0].transform;
        AddButton(menu, "Back", () => screenManager.GotoLeftScreen(0));
        Wire(uc, "sv", sv, "title", AddText(menu, ""), "entryTemplate", Row<UCEntry>(menu, "myText"),
            "ucSingleInput", single, "ucMultipleInput", multi);

        Transform page = sv.screens[1].transform;
        TextMeshProUGUI singleTitle = AddText(page, "");
        // Each disclaimer sits on its input page but is wired into UnitConversion.
        Wire(uc, "disclaimer", AddText(page, ""));
        ScreenView singleSv = Pages(page, 2);
        Transform list = singleSv.screens[0].transform, convert = singleSv.screens[1].transform;
        // Both Back buttons of the single-input page call the same handler, whichever inner page
        // is shown.
        AddButton(list, "Back", single.OnBackCallback);
        AddButton(convert, "Back", single.OnBackCallback);
        Wire(single, "main_sv", sv, "sv", singleSv, "title", singleTitle, "subEntryTemplate", Row<UCSubEntry>(list, "myText"),
            "input", Add(convert, "Input").AddComponent<TMP_InputField>(), "from_text", AddText(convert, ""),
            "btnConvert", AddButton(convert, "Convert", null), "result", AddText(convert, ""), "to_text", AddText(convert, ""));

        page = sv.screens[2].transform;
        TextMeshProUGUI multiTitle = AddText(page, "");
        Wire(uc, "disclaimer_2", AddText(page, ""));
        // There are four sub pages, each with a Back button that calls BackToPreviousPage; page 2
        // holds the inputs and page 3 the formula text.
        ScreenView subSc = Pages(page, 4);
        for (int i = 0; i < 4; i++)
            AddButton(subSc.screens[i].transform, "Back", multi.BackToPreviousPage);

        Transform inputs = subSc.screens[2].transform;
        // The input row template is inactive inside an Inputs container, so Show skips it.
        GameObject inputView = Add(Add(inputs, "Inputs").transform, "UCInputView", false);
        Wire(inputView.AddComponent<UCInputView>(), "input", Add(inputView.transform, "Input").AddComponent<TMP_InputField>(),
            "unit", AddText(inputView.transform, ""));
        Wire(multi, "title", multiTitle, "sc", sv, "sub_sc", subSc,
            "subEntryTemplate", Row<UCSubEntry>(subSc.screens[0].transform, "myText"),
            "subSubEntryTemplate", Row<UCSubEntry>(subSc.screens[1].transform, "myText"),
            "inputViewTemplate", inputView, "btnInfo", AddButton(Add(inputs, "Info").transform, "Info", null),
            "btnConvert", AddButton(inputs, "Convert", null), "resultTxt", AddText(inputs, ""), "toTxt", AddText(inputs, ""));
        AddText(subSc.screens[3].transform, "V = I × R, I = V ÷ R, R = V ÷ I; P = V × I, or V × I × PF with a power factor.");
    }

    private static GameObject Add(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // While Root is inactive this parenting enables nothing; SetParent runs activation only
        // when the child goes from inactive to active in the hierarchy.
        go.transform.SetParent(parent, false);
        // New objects start active; templates are switched off here, after parenting.
        go.SetActive(active);
        return go;
    }

    private static TextMeshProUGUI AddText(Transform parent, string text)
    {
        var label = Add(parent, "Text").AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static Button AddButton(Transform parent, string label, UnityAction onClick)
    {
        var button = Add(parent, "Button").AddComponent<Button>();
        // The label is the button's child 0, where Show and Row look for it.
        AddText(button.transform, label);
        // A null onClick adds no call, so clicking does nothing until a script adds a listener.
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// An inactive list row template: the Button on its child 0, with the row's text inside it.
    /// </summary>
    private static GameObject Row<T>(Transform parent, string textField) where T : MonoBehaviour, new()
    {
        // The row is named after its script and kept inactive, so it serves as a template and
        // never prints itself.
        GameObject row = Add(parent, typeof(T).Name, false);
        Button button = AddButton(row.transform, "", null);
        // textField names the script's field. It receives the button's label, so when the script
        // writes that field it changes what the button prints.
        Wire(row.AddComponent<T>(), textField, button.transform.GetChild(0).GetComponent<TextMeshProUGUI>());
        return row;
    }

    private static GameObject RFEBullet(Transform parent, string text, bool active)
    {
        // An active value of false makes a template; true makes an entry that shows as it is.
        GameObject go = Add(parent, "RFEBulletEntry", active);
        Wire(go.AddComponent<RFEBulletEntry>(), "myText", AddText(go.transform, text));
        return go;
    }

    private static ScreenView Pages(Transform parent, int count)
    {
        var sv = Add(parent, "ScreenView").AddComponent<ScreenView>();
        for (int i = 0; i < count; i++)
            sv.screens.Add(Add(sv.transform, "Screen" + i, i == 0));
        return sv;
    }

    /// <summary>
    /// Sets serialized fields by name, as Unity's scene loader does.
    /// </summary>
    private static void Wire(object component, params object[] fields)
    {
        // Names and values alternate. GetField searches the runtime type, so a private field
        // declared in a base class isn't found. A missing name gives null, and the SetValue call
        // then throws a NullReferenceException; a value of the wrong type makes SetValue throw an
        // ArgumentException.
        for (int i = 0; i < fields.Length; i += 2)
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
    }
}
