/*
 * Adds one toolbar button entry to an XML file unless the file already mentions the logo image. It
 * loads the file and writes the whole document to a string. It then searches that string for the
 * image name and stops if it is found. Otherwise it builds a Button element with picture,
 * transparency, action type, script action, argument and tooltip children. It appends that element
 * under the root's last child and saves over the same file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace RaldeRio
{
  class Program
  {
    static void Main(string[] args)
    {
      string pathVPToolbar = @"c:\fp\swdir\VPToolbar.xml";

      // load XML file with installed toolbar buttons from sw_topas_dir
      XmlDocument dVPToolbar = new XmlDocument();
      // With no resolver, Load does not fetch external DTDs or entities that the file refers to.
      dVPToolbar.XmlResolver = null;
      dVPToolbar.Load(pathVPToolbar);
      // convert loaded XML data to string because I need to verify if already exists logo_erv_sk.bmp
      StringWriter swVPToolbar = new StringWriter();
      XmlTextWriter tswVPToolbar = new XmlTextWriter(swVPToolbar);
      dVPToolbar.WriteTo(tswVPToolbar);
      // The check is a case-sensitive substring test over the whole markup, so the name matches
      // anywhere: in text, attributes or comments.
      string xmlVPToolbar = swVPToolbar.ToString();
      // if exists logo_erv_sk.bmp -> end of working process
      if (xmlVPToolbar.Contains("logo_erv_sk.bmp") == true)
      {
        return;
      }
      else
      {
        // create nodes with children and values 
        XmlNode nButton = dVPToolbar.CreateElement("Button");
        XmlNode nPicture = dVPToolbar.CreateElement("Picture");
        // On 64-bit Windows this variable points to the 32-bit Program Files folder. When it is
        // unset, the ?? falls back to the ProgramFiles folder as this process sees it.
        string pathProgramFiles = Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ??
        Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        XmlNode nsPicture = dVPToolbar.CreateCDataSection(pathProgramFiles + @"\Travelport TSS ERV SK\logo_erv_sk.bmp");
        nButton.AppendChild(nPicture);
        nPicture.AppendChild(nsPicture);
        XmlNode nTransparent = dVPToolbar.CreateElement("Transparent");
        nTransparent.InnerText = "N";
        nButton.AppendChild(nTransparent);
        XmlNode nActionType = dVPToolbar.CreateElement("ActionType");
        nActionType.InnerText = "E";
        nButton.AppendChild(nActionType);
        XmlNode nAction = dVPToolbar.CreateElement("Action");
        XmlNode nsAction = dVPToolbar.CreateCDataSection(pathProgramFiles + @"\Travelport TSS ERV SK\insurance_tss_sk.vbs");
        nButton.AppendChild(nAction);
        nAction.AppendChild(nsAction);
        XmlNode nArgument = dVPToolbar.CreateElement("Argument");
        XmlNode nsArgument = dVPToolbar.CreateCDataSection("");
        nButton.AppendChild(nArgument);
        nArgument.AppendChild(nsArgument);
        XmlNode nToolTip = dVPToolbar.CreateElement("ToolTip");
        XmlNode nsToolTip = dVPToolbar.CreateCDataSection("ERV SK Insurance");
        nButton.AppendChild(nToolTip);
        nToolTip.AppendChild(nsToolTip);
        // save new data to XML
        dVPToolbar.DocumentElement.LastChild.AppendChild(nButton);
        // Saving overwrites the loaded file. A later run then finds the image name and returns
        // without adding a second button.
        dVPToolbar.Save(pathVPToolbar);
      }
    }
  }
}
