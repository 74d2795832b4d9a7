/*
 * Keeps one shared instance that holds a port number, and reads and writes the ProjectFile entry
 * of the application's own config file as XML. LoadConfigDocument supplies the document for both
 * reading and writing. A write saves the file and refreshes the cached sections so later
 * ConfigurationManager reads see it. Other methods check a port against active TCP connections,
 * TCP listeners and UDP listeners, and one tests text for a dotted four-part address.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml;
using System.Reflection;
using System.Configuration;
using System.IO;

public sealed class PortManager
{
    ushort port;
    static PortManager instance;

    private PortManager()
    {
        port = 53954;
    }

    /// <summary>
    /// Matches any add element whose key attribute is ProjectFile anywhere in the document; the
    /// first match is used.
    /// </summary>
    static String projectFileXPath = @"//add[@key='ProjectFile']";

    public static PortManager GetInstance()
    {
        // The instance is created on the first call and reused afterwards.
        if (instance == null)
        {
            instance = new PortManager();
        }
        return instance;
    }

    public ushort GetPort()
    {
        return port;
    }

    public void SetPort(ushort @projectPort)
    {
        port = @projectPort;
    }

    public String ReadConfigValue()
    {
        XmlDocument @doc = LoadConfigDocument();
        XmlNode @node = @doc.SelectSingleNode(projectFileXPath);
        // Expects the entry and its value attribute to exist; a missing one ends in an exception,
        // not a null return.
        return @node.Attributes["value"].Value;
    }

    /// <summary>
    /// Writes the project file value and the project port to the configuration file.
    /// </summary>
    public void WriteConfigValue(String @param, int @projectPort)
    {
        var @doc = LoadConfigDocument();
        XmlNode @node = @doc.SelectSingleNode(projectFileXPath);
        // A missing entry throws before anything is changed, so the file is left as it was.
        if (@node == null)
            throw new InvalidOperationException("param could not be written");
        try
        {
            @node.Attributes["value"].Value = @param;
            @doc.SelectSingleNode(@"//add[@key='ProjectPort']").Attributes["value"].Value = @projectPort.ToString();
            @doc.Save(GetConfigFilePath());
            ConfigurationManager.RefreshSection("appSettings");
            ConfigurationManager.RefreshSection("ConfigSections");
        }
        catch (Exception @ex)
        {
            // Any failure in the update, save or refresh is rethrown with the same message, and
            // the original is kept as the inner exception.
            throw new Exception("param could not be written", @ex);
        }
    }

    public XmlDocument LoadConfigDocument()
    {
        try
        {
            var @doc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched
            // during loading.
            @doc.XmlResolver = null;
            @doc.Load(GetConfigFilePath());
            return @doc;
        }
        catch (FileNotFoundException @ex)
        {
            // Only a missing file is rewrapped; other load or parse errors reach the caller
            // unchanged.
            throw new Exception("The config file could not be found", @ex);
        }
    }

    private String GetConfigFilePath()
    {
        // Appends .config to the running assembly's path, e.g. Foo.exe becomes Foo.exe.config.
        return Assembly.GetExecutingAssembly().Location + ".config";
    }

    public void UpdatePort(ushort @projectPort)
    {
        this.SetPort(@projectPort);
    }

    public bool IsTcpPortFree(IPGlobalProperties @ipGlobalProperties, UInt16 @portToUse)
    {
        bool @isAvailable = true;

        // Evaluate current system TCP connections. This is the same information provided
        // by the netstat command line application, just in .Net strongly-typed object
        // form.  We will look through the list, and if our port we would like to use
        // in our TcpClient is occupied, we will set isAvailable to false.
        TcpConnectionInformation[] @tcpConnInfoArray = @ipGlobalProperties.GetActiveTcpConnections();
        foreach (TcpConnectionInformation @tcpi in @tcpConnInfoArray)
        {
            if (@tcpi.LocalEndPoint.Port == @portToUse)
            {
                @isAvailable = false;
                break;
            }
        }

        return @isAvailable;
    }

    public bool IsTcpListenerPortFree(IPGlobalProperties @ipGlobalProperties, UInt16 @portToUse1)
    {
        // Listeners are matched by port alone, whatever local address they are bound to, so a
        // listener on loopback port 8080 marks 8080 as taken.
        var @tcpConnInfoArray = @ipGlobalProperties.GetActiveTcpListeners();
        bool @isAvailable1 = true;

        foreach (System.Net.IPEndPoint @tcpi in @tcpConnInfoArray)
        {

            if (@tcpi.Port == @portToUse1)
            {
                @isAvailable1 = false;
                break;
            }
        }

        return @isAvailable1;
    }

    public bool IsUdpListenerPortFree(IPGlobalProperties @ipGlobalProperties, UInt16 @portToUse2)
    {
        var @tcpConnInfoArray = @ipGlobalProperties.GetActiveUdpListeners();
        bool @isAvailable2 = true;

        foreach (System.Net.IPEndPoint @udpi in @tcpConnInfoArray)
        {

            if (@udpi.Port == @portToUse2)
            {
                @isAvailable2 = false;
                break;
            }
        }

        return @isAvailable2;
    }

    /// <summary>
    /// checks for valid IP address
    /// </summary>
    public bool IsValidIpAddress(string @ipstr)
    {
        if (string.IsNullOrWhiteSpace(@ipstr))
        {
            return false;
        }

        string[] @splitValues = @ipstr.Split('.');
        if (@splitValues.Length != 4)
        {
            return false;
        }

        byte @tempForParsing = 0;
        return @splitValues.All(r => byte.TryParse(r, out @tempForParsing));
    }
}
