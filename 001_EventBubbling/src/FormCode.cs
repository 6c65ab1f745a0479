/*
 * Binds the same kind of Changing handler to a field, to the group that holds it and to the form
 * root, so one edit can be watched at each level. Each handler shows a message box naming the
 * event's Site node and the sender node.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Office.InfoPath;
using System.Windows.Forms;


namespace EventBubbling
{
    public partial class FormCode
    {
        /// <summary>
        /// FinishInitialization calls this after OnStartup has set EventManager, so these XPath
        /// keys must match nodes in the form's schema.
        /// </summary>
        public void InternalStartup()
        {
            EventManager.XmlEvents["/my:myFields/my:group1/my:field1"].Changing += new XmlChangingEventHandler(this.field1_Changing);
            EventManager.XmlEvents["/my:myFields/my:group1"].Changing += new XmlChangingEventHandler(this.group1_Changing);
            EventManager.XmlEvents["/my:myFields"].Changing += new XmlChangingEventHandler(this.myFields_Changing);
        }

        public void field1_Changing(object sender, XmlChangingEventArgs e)
        {
            MessageBox.Show("Changing: Site is " + e.Site.Name + "; Source is " + ((XPathNavigator)sender).Name);
        }

        public void group1_Changing(object sender, XmlChangingEventArgs e)
        {
            MessageBox.Show("Changing: Site is " + e.Site.Name + "; Source is " + ((XPathNavigator)sender).Name);
        }

        public void myFields_Changing(object sender, XmlChangingEventArgs e)
        {
            MessageBox.Show("Changing: Site is " + e.Site.Name + "; Source is " + ((XPathNavigator)sender).Name);
        }
    }
}
