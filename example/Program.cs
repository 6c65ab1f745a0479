// The hosting application's part: opens one form template, hosted, with HostUtilities as its
// host object, and takes one command a line until the end of input, which closes the form.
using System;
using HostClassLibrary;
using Microsoft.Office.InfoPath;

namespace FormHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            // With no manifest path there is nothing to open, so it prints the usage and exits
            // before any form is created.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: FormHost.exe MANIFEST.xsf [\"name=value&name=value\"]");
                return;
            }
            // Every setting must be in place before Open, which creates the form's code, raises
            // Loading with InputParameters and shows the first view; with no second argument
            // InputParameters stays null, which Loading reads as no parameters.
            FormTemplate template = new FormTemplate(args[0])
            {
                Hosted = true,
                Host = new HostUtilities(),
                InputParameters = args.Length > 1 ? args[1] : null,
                NotifyHost = text => Console.WriteLine("NotifyHost: " + text)
            };
            XmlFormHostItem form = template.Open();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Splitting at the first space only keeps spaces in the argument: "set
                // /my:myFields/my:a two words" gives the argument "/my:myFields/my:a two words",
                // and the set case splits that again into the xpath and the value "two words".
                string[] words = line.Split(new[] { ' ' }, 2);
                string argument = words.Length > 1 ? words[1] : "";
                try
                {
                    switch (words[0])
                    {
                        case "set":
                            string[] xpathAndValue = argument.Split(new[] { ' ' }, 2);
                            // When the xpath selects nothing, SelectSingleNode gives null and
                            // SetValue throws, which the catch reports; a missing value sets the
                            // empty string.
                            form.CreateNavigator().SelectSingleNode(xpathAndValue[0], form.NamespaceManager)
                                .SetValue(xpathAndValue.Length > 1 ? xpathAndValue[1] : "");
                            break;
                        case "click":
                            form.Click(argument);
                            break;
                        case "sign":
                            Console.WriteLine("signed signatures: " + form.Sign());
                            break;
                        case "save":
                            // A save starts cancelled, so unless a Save handler clears Cancel this
                            // prints "save cancelled" and writes no file.
                            Console.WriteLine(form.Save(argument) ? "saved " + argument : "save cancelled");
                            break;
                        case "merge":
                            // A merge starts uncancelled, so with no handler it reports going
                            // ahead even though nothing was merged.
                            Console.WriteLine(form.Merge(argument) ? "merge went ahead" : "merge cancelled");
                            break;
                        case "errors":
                            System.Collections.Generic.IList<FormError> errors = form.Errors;
                            Console.WriteLine(errors.Count + " errors");
                            foreach (FormError error in errors)
                            {
                                Console.WriteLine(error.Site.Name + ": " + error.Message);
                            }
                            break;
                        case "show":
                            Console.WriteLine("view: " + form.CurrentView.ViewInfo.Name);
                            Console.WriteLine(template.Document.OuterXml);
                            break;
                        default:
                            Console.WriteLine("commands: set XPATH VALUE, click CONTROL, sign, save FILE, merge FILE, errors, show");
                            break;
                    }
                }
                catch (Exception e)
                {
                    // A failing command is only reported and the loop goes on, so one bad line
                    // leaves the form open.
                    Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                }
            }
            // Close runs OnShutdown, which detaches the form from the main document's change
            // notifications.
            form.Close();
        }
    }
}
