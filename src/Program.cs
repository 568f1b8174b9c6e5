/*
 * Runs an XSLT stylesheet over an XML file and writes the result to standard output. Arguments are
 * the stylesheet path, then --id= flags, then --name=value parameters, then the source path; the
 * ids become one "ids" parameter.
 */
using System.Xml.XPath;
using System.Xml;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;

namespace XsltRunner
{
  class Program
  {
    static void Main(string[] args)
    {
      File.WriteAllText(@"C:\Users\someone\Desktop\qwerty.txt", string.Join(" ", args));
      IEnumerable<string> afterStylesheet = args.Skip(1);
      // Only ids directly after the stylesheet count: "--id=a --id=b" gives "a,b".
      string ids = string.Join(",", afterStylesheet.TakeWhile(s => s.StartsWith("--id=")).Select(s => s.Substring(5)));
      var afterIds = afterStylesheet.SkipWhile(s => s.StartsWith("--id="));
      // The last argument is the XML source, so it is excluded; each remaining "--name=value"
      // becomes a parameter.
      var attrs = afterIds.Take(afterIds.Count() - 1).ToDictionary(s => s.Split('=')[0].Substring(2), s => s.Split('=', 2)[1]);
      // Throws if a --ids= parameter was also passed.
      attrs.Add("ids", ids);
      string xml = args.Last();
      Transform(xml, args[0], attrs);
    }
    static void Transform(string source, string xslt, Dictionary<string, string> args)
    {
      XslCompiledTransform transform = new XslCompiledTransform();
      // Enables the document() function and embedded script blocks.
      XsltSettings settings = new XsltSettings(true, true);

      transform.Load(xslt, settings, new XmlUrlResolver());
      XmlDocument doc = new XmlDocument();
      doc.Load(source);
      var paramList = new XsltArgumentList();
      foreach (string key in args.Keys)
      {
        // An empty namespace means the stylesheet reads these as plain xsl:param names.
        paramList.AddParam(key, "", args[key]);
      }
      // Stylesheets call Helper methods through a prefix bound to this namespace URI.
      paramList.AddExtensionObject("urn:inkscape-svg-transform:helper", new Helper());
      transform.Transform(doc, paramList, Console.OpenStandardOutput());
    }
  }
}
