/*
 * Tests that run the program's entry point against a toolbar XML file and check what it writes
 * there. Each test copies the file from the test output folder, runs Main through reflection with
 * no arguments, then reads the file back from the fixed path.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xunit;

namespace RaldeRio.Tests
{
  public class ProgramTests
  {
    const string ToolbarFile = @"c:\fp\swdir\VPToolbar.xml";

    // copy the stand-in toolbar file into a fresh folder and make that the current folder
    static void EnterFreshFolder()
    {
      string folder = Directory.CreateTempSubdirectory().FullName;
      File.Copy(Path.Combine(AppContext.BaseDirectory, "VPToolbar.xml"), Path.Combine(folder, ToolbarFile));
      Environment.CurrentDirectory = folder;
    }

    static void RunMain()
    {
      // The empty string array is wrapped in an object array so that it becomes Main's single args
      // parameter; the null target works because an entry point is static.
      Assembly.Load("RaldeRio").EntryPoint.Invoke(null, new object[] { new string[0] });
    }

    [Fact]
    public void InstallAppendsButtonToLastChildOfRoot()
    {
      EnterFreshFolder();
      // The expected Picture and Action paths below begin with this value.
      Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", @"D:\Test Programs");
      RunMain();
      XmlDocument dVPToolbar = new XmlDocument();
      dVPToolbar.Load(ToolbarFile);
      // The new button must be the last child of the root's last child.
      XmlNode nButton = dVPToolbar.DocumentElement.LastChild.LastChild;
      string dir = @"D:\Test Programs\Travelport TSS ERV SK\";
      Assert.Equal("Button", nButton.Name);
      // Each child is compared as name=text, so child order and count must match exactly.
      Assert.Equal(new[] { "Picture=" + dir + "logo_erv_sk.bmp", "Transparent=N", "ActionType=E",
        "Action=" + dir + "insurance_tss_sk.vbs", "Argument=", "ToolTip=ERV SK Insurance" },
        nButton.ChildNodes.Cast<XmlNode>().Select(n => n.Name + "=" + n.InnerText));
    }

    [Fact]
    public void SecondRunLeavesInstalledFileUnchanged()
    {
      EnterFreshFolder();
      RunMain();
      byte[] installed = File.ReadAllBytes(ToolbarFile);
      // A byte-for-byte comparison means any change on the second run fails the test, such as a
      // second appended button.
      RunMain();
      Assert.Equal(installed, File.ReadAllBytes(ToolbarFile));
    }
  }
}
