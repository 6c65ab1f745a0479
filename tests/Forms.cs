/*
 * Test helper that opens a form from a manifest.xsf found by walking up from the test output
 * folder, then writes and reads its fields by XPath. Open clears the shared Notes list, so host
 * notifications collect only for the latest form. Boxes polls open windows while an action runs,
 * recording and closing each new message box. Parallel tests are disabled because this state is
 * static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.InfoPath;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens forms from their real manifest.xsf as the example host does, and reads their message boxes.</summary>
static class Forms
{
    public static readonly List<string> Notes = new List<string>();

    public static XmlFormHostItem Open(string part, bool hosted = true, string inputParameters = null)
    {
        Notes.Clear();
        string root = AppDomain.CurrentDomain.BaseDirectory;
        // Climbs one parent at a time until a folder holding part exists; at the drive root
        // GetDirectoryName returns null and Path.Combine throws.
        while (!Directory.Exists(Path.Combine(root, part)))
        {
            root = Path.GetDirectoryName(root);
        }
        return new FormTemplate(Path.Combine(root, part, "manifest.xsf"))
        {
            Hosted = hosted,
            Host = hosted ? new HostClassLibrary.HostUtilities() : null,
            InputParameters = inputParameters,
            NotifyHost = Notes.Add
        }.Open();
    }

    public static void Set(XmlFormHostItem form, string xpath, string value)
    {
        // SelectSingleNode returns null for an unmatched xpath, so a wrong path throws here.
        form.CreateNavigator().SelectSingleNode(xpath, form.NamespaceManager).SetValue(value);
    }

    public static string Get(XmlFormHostItem form, string xpath)
    {
        return form.CreateNavigator().SelectSingleNode(xpath, form.NamespaceManager).Value;
    }

    /// <summary>Runs the action and returns the text of each message box it showed, closing each.</summary>
    public static List<string> Boxes(Action action)
    {
        List<string> texts = new List<string>();
        HashSet<Form> seen = new HashSet<Form>();
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (sender, e) =>
            {
                // seen.Add filters out forms already handled; ToList snapshots OpenForms so
                // closing inside the loop does not change the collection being enumerated.
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(seen.Add).ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            // A Windows Forms timer ticks only while a message loop runs, such as the one a modal
            // box starts.
            action();
        }
        return texts;
    }
}
