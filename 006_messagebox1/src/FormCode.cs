/*
 * Two button handlers make a message-box round trip: one stores the current view's name in
 * ViewSender, writes a greeting into MessageBox and switches to the MessageBox view; the other
 * reads ViewSender back and switches to that stored view.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Office.InfoPath;

namespace messagebox1
{
    public partial class FormCode
    {
        // NOTE:  The following procedure is required by the InfoPath Form Designer.
        // It can be modified using the InfoPath Form Designer.
        public void InternalStartup()
        {
            ((ButtonEvent)EventManager.ControlEvents["CTRL2_5"]).Clicked += new ClickedEventHandler(this.CTRL2_5_Clicked);
			((ButtonEvent)EventManager.ControlEvents["CTRL2_7"]).Clicked += new ClickedEventHandler(this.CTRL2_7_Clicked);

        }

        public void CTRL2_5_Clicked(object sender, ClickedEventArgs e)
        {
			
				XPathNavigator MainDataSourceXPath = MainDataSource.CreateNavigator();
				string name = CurrentView.ViewInfo.Name;
				// Saving the name before switching lets CTRL2_7_Clicked return to this view later.
				MainDataSourceXPath.SelectSingleNode("/my:myFields/my:ViewSender", NamespaceManager).SetValue(name);
				
				MainDataSourceXPath.SelectSingleNode("/my:myFields/my:MessageBox",NamespaceManager).SetValue("Hello, world!");
				ViewInfos.SwitchView("MessageBox");
        }
		public void CTRL2_7_Clicked(object sender, ClickedEventArgs e)
        {
			
				XPathNavigator MainDataSourceXPath = MainDataSource.CreateNavigator();
				// Depends on CTRL2_5_Clicked having stored a view name here; SwitchView receives
				// whatever text the field holds.
				string name = MainDataSourceXPath.SelectSingleNode("/my:myFields/my:ViewSender", NamespaceManager).Value;
				ViewInfos.SwitchView(name);
        }
    }
}
