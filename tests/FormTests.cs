/*
 * Runs each sample form through the stub host and checks what its code does: events bubbling from
 * a changed field to the root, input parameters read on Loading, errors sent to the host or found
 * by the schema, view switching, and Sign, Save and Merge. Each test opens a fresh form through
 * the Forms helper by the sample's name, optionally unhosted or with input parameters. It then
 * acts on the form by setting fields or through XmlFormHostItem's operations, and compares the
 * form's state or the messages the helper gathers.
 */
using System;
using System.IO;
using HostClassLibrary;
using Microsoft.Office.InfoPath;
using Xunit;

public class FormTests
{
    [Theory]
    [InlineData("001_EventBubbling")]
    [InlineData("002_LifeInsuranceBrowserEnabled")]
    [InlineData("003_AutoInsurance")]
    [InlineData("004_Template1")]
    [InlineData("006_messagebox1")]
    [InlineData("007_MultipleNotifications")]
    [InlineData("008_Table152Properties")]
    public void ClosingAFormRaisesShutdown(string part)
    {
        XmlFormHostItem form = Forms.Open(part);
        bool shutDown = false;
        // XmlFormHostItem declares no Shutdown event, so it is found by reflection; a form class
        // without a public Shutdown event makes GetEvent return null and the test fail.
        form.GetType().GetEvent("Shutdown").AddEventHandler(form, new EventHandler((sender, e) => shutDown = true));
        form.Close();
        Assert.True(shutDown);
    }

    [Fact]
    public void EventBubbling_ChangingBubblesFromTheFieldToTheRoot()
    {
        XmlFormHostItem form = Forms.Open("001_EventBubbling");
        // The order follows Raise, which starts at the changed node and climbs through each
        // ancestor; the source stays field1 because the changed node is passed as the sender at
        // every level.
        Assert.Equal(new[]
        {
            "Changing: Site is my:field1; Source is my:field1",
            "Changing: Site is my:group1; Source is my:field1",
            "Changing: Site is my:myFields; Source is my:field1"
        }, Forms.Boxes(() => Forms.Set(form, "/my:myFields/my:group1/my:field1", "hello")));
    }

    [Fact]
    public void Template1_ChangedFiresForTheNodeAndEachAncestor()
    {
        XmlFormHostItem form = Forms.Open("004_Template1");
        Assert.Equal(new[]
        {
            "my:field1 just fired a changed event",
            "my:group1 just fired a changed event",
            "my:myFields just fired a changed event",
            "root just fired a changed event"
        }, Forms.Boxes(() => Forms.Set(form, "/my:myFields/my:group1/my:field1", "hello")));
        // Raise starts at the attribute, whose name is also my:field1, then reaches its parent
        // element my:field1, so that name appears twice before the group, the document element and
        // the root.
        Assert.Equal(new[]
        {
            "my:field1 just fired a changed event",
            "my:field1 just fired a changed event",
            "my:group1 just fired a changed event",
            "my:myFields just fired a changed event",
            "root just fired a changed event"
        }, Forms.Boxes(() => Forms.Set(form, "/my:myFields/my:group1/my:field1/@my:field1", "hello")));
    }

    [Fact]
    public void MultipleNotifications_ReportsEachEditOnceAndSkipsUndoRedo()
    {
        MultipleNotifications.FormCode form = (MultipleNotifications.FormCode)Forms.Open("007_MultipleNotifications");
        Assert.Equal(new[] { "document element; operation = ValueChange by node my:field2" },
            Forms.Boxes(() => Forms.Set(form, "/my:myFields/my:field2", "hello")));
        System.Xml.XPath.XPathNavigator field = form.CreateNavigator().SelectSingleNode("/my:myFields/my:field2", form.NamespaceManager);
        // Calling the handler directly with UndoRedo set to true checks that a replayed edit shows
        // no message at all.
        Assert.Empty(Forms.Boxes(() => form.myFields_Changed(field, new XmlEventArgs(field, XmlOperation.ValueChange, true))));
    }

    [Fact]
    public void LifeInsurance_LoadingTakesTheInsurerNameParameter()
    {
        // A given InsurerName fills the field on Loading; with no parameters, or with
        // "InsurerName=", which the parameter collection reads as an empty value, the field stays
        // empty.
        Assert.Equal("Acme Life", Forms.Get(Forms.Open("002_LifeInsuranceBrowserEnabled", true, "InsurerName=Acme Life"), "/my:myFields/my:InsurerName"));
        Assert.Equal("", Forms.Get(Forms.Open("002_LifeInsuranceBrowserEnabled"), "/my:myFields/my:InsurerName"));
        Assert.Equal("", Forms.Get(Forms.Open("002_LifeInsuranceBrowserEnabled", true, "InsurerName="), "/my:myFields/my:InsurerName"));
    }

    [Fact]
    public void LifeInsurance_ValidateFormSendsTheSchemaErrors()
    {
        XmlFormHostItem form = Forms.Open("002_LifeInsuranceBrowserEnabled");
        form.Click("ValidateForm");
        // The empty InsurerName fails the schema, giving one error on that field; the rest of the
        // text comes from the schema validator, so only its start and end are matched.
        Assert.StartsWith("1 errors found:\r\n\r\nmy:InsurerName: The ", Forms.Notes[0]);
        Assert.EndsWith("\r\n", Forms.Notes[0]);
        Forms.Set(form, "/my:myFields/my:InsurerName", "Acme Life");
        form.Click("ValidateForm");
        Assert.Equal("No errors exist in the form!", Forms.Notes[1]);
    }

    [Fact]
    public void AutoInsurance_TellsTheHostFormReadyOnlyWhenHosted()
    {
        Forms.Open("003_AutoInsurance");
        Assert.Equal(new[] { "FormReady" }, Forms.Notes);
        Forms.Open("003_AutoInsurance", false);
        Assert.Empty(Forms.Notes);
    }

    [Fact]
    public void AutoInsurance_HostChecksTheEstimateOnlyWhenHosted()
    {
        XmlFormHostItem form = Forms.Open("003_AutoInsurance");
        Forms.Set(form, "/my:myFields/my:EstimateInformation/my:Estimate", "20000");
        // An estimate of 20000 is over the 10000 limit, so the host's check reports one error on
        // my:Estimate; setting 500 clears it because NodeChanged drops the changed node's errors
        // before Validating runs again.
        FormError error = Assert.Single(form.Errors);
        Assert.Equal("my:Estimate", error.Site.Name);
        Assert.Equal("The estimate is too high. Ensure that the estimate is correct.", error.Message);
        Forms.Set(form, "/my:myFields/my:EstimateInformation/my:Estimate", "500");
        Assert.Empty(form.Errors);

        // Unhosted, the form doesn't consult the host object, so the same estimate gives no error.
        XmlFormHostItem unhosted = Forms.Open("003_AutoInsurance", false);
        Forms.Set(unhosted, "/my:myFields/my:EstimateInformation/my:Estimate", "20000");
        Assert.Empty(unhosted.Errors);
    }

    [Fact]
    public void HostUtilities_IsValidEstimateRules()
    {
        System.Xml.XmlDocument document = new System.Xml.XmlDocument();
        // The message must be null exactly when the estimate is valid; the cases show 10000 is
        // still allowed, 0 and below are refused, and empty or non-numeric text and a null
        // navigator pass without a message.
        Func<string, string> check = value =>
        {
            document.LoadXml("<Estimate>" + value + "</Estimate>");
            string message;
            bool valid = new HostUtilities().IsValidEstimate(document.DocumentElement.CreateNavigator(), out message);
            Assert.Equal(valid, message == null);
            return message;
        };
        Assert.Equal("The estimate is too high. Ensure that the estimate is correct.", check("10000.01"));
        Assert.Null(check("10000"));
        Assert.Equal("The estimate must be greater than 0", check("0"));
        Assert.Equal("The estimate must be greater than 0", check("-5"));
        Assert.Null(check(""));
        Assert.Null(check("abc"));
        string nullMessage;
        Assert.True(new HostUtilities().IsValidEstimate(null, out nullMessage));
        Assert.Null(nullMessage);
    }

    [Fact]
    public void Messagebox1_ShowsTheMessageViewAndGoesBack()
    {
        XmlFormHostItem form = Forms.Open("006_messagebox1");
        // CTRL2_5 records the sending view and the message in fields and switches to MessageBox;
        // CTRL2_7 switches back to the recorded view.
        form.Click("CTRL2_5");
        Assert.Equal("View 1", Forms.Get(form, "/my:myFields/my:ViewSender"));
        Assert.Equal("Hello, world!", Forms.Get(form, "/my:myFields/my:MessageBox"));
        Assert.Equal("MessageBox", form.CurrentView.ViewInfo.Name);
        form.Click("CTRL2_7");
        Assert.Equal("View 1", form.CurrentView.ViewInfo.Name);
    }

    [Fact]
    public void Messagebox1_GoingBackBeforeAnyMessageFailsAndTheViewStays()
    {
        XmlFormHostItem form = Forms.Open("006_messagebox1");
        // SwitchView throws for a name the template lacks before ShowView runs, so CurrentView
        // keeps its earlier value.
        Assert.Throws<ArgumentException>(() => form.Click("CTRL2_7"));
        Assert.Equal("View 1", form.CurrentView.ViewInfo.Name);
    }

    [Fact]
    public void Table15_2_EachSignAddsOneSignedSignature()
    {
        XmlFormHostItem form = Forms.Open("008_Table152Properties");
        // The form keeps one signed data block, so each Sign adds to the same collection and the
        // count grows from 1 to 2.
        Assert.Equal(1, form.Sign());
        Assert.Equal(2, form.Sign());
    }

    [Fact]
    public void Table15_2_SaveWritesTheFormAndSucceeds()
    {
        XmlFormHostItem form = Forms.Open("008_Table152Properties");
        string file = Path.GetTempFileName();
        Forms.Set(form, "/my:myFields/my:field1", "kept");
        // Save returns true only because the form's Save handler clears Cancel; the handler's
        // PerformSaveOperation writes the edited field.
        Assert.True(form.Save(file));
        Assert.Contains("<my:field1>kept</my:field1>", File.ReadAllText(file));
        File.Delete(file);
    }

    [Fact]
    public void Table15_2_MergeGoesAheadAndMergesTheData()
    {
        XmlFormHostItem form = Forms.Open("008_Table152Properties");
        string file = Path.GetTempFileName();
        // The merged file uses the form's namespace, so its field1 is appended to the main
        // document element as the second my:field1, hence the [2] below.
        File.WriteAllText(file, "<my:myFields xmlns:my=\"urn:Table15-2:myFields\"><my:field1>merged</my:field1></my:myFields>");
        Assert.True(form.Merge(file));
        Assert.Equal("merged", Forms.Get(form, "/my:myFields/my:field1[2]"));
        File.Delete(file);
    }
}
