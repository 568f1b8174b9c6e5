/*
 * Runs the built program as a separate dotnet process in a new temporary directory, giving it a
 * generated text-output stylesheet and a one-element SVG, then compares its exit code and standard
 * output. The helper wraps each test's body in a root template that declares the ids and p
 * parameters and the h namespace, so option parsing and helper functions are tested end to end.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace XsltRunner.Tests
{
  public class ProgramTests
  {
    // Runs the built program on a stylesheet whose root template is body, with options before the
    // source, and returns its exit code and standard output.
    static (int, string) Run(string body, params string[] options)
    {
      string dir = Directory.CreateTempSubdirectory().FullName;
      // Text output makes each result a plain string.
      File.WriteAllText(Path.Combine(dir, "s.xsl"), "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:h='urn:inkscape-svg-transform:helper'><xsl:output method='text'/><xsl:param name='ids'/><xsl:param name='p'/><xsl:template match='/'>" + body + "</xsl:template></xsl:stylesheet>");
      File.WriteAllText(Path.Combine(dir, "a.svg"), "<svg id='x'/>");
      var info = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
      info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "XsltRunner.dll"));
      info.ArgumentList.Add("s.xsl");
      foreach (string option in options)
      {
        info.ArgumentList.Add(option);
      }
      // The source path goes last, after any options.
      info.ArgumentList.Add("a.svg");
      using Process process = Process.Start(info);
      string output = process.StandardOutput.ReadToEnd();
      // Standard error is read and discarded, so only standard output is compared.
      process.StandardError.ReadToEnd();
      process.WaitForExit();
      return (process.ExitCode, output);
    }

    [Fact]
    public void TransformWritesResult()
    {
      Assert.Equal((0, "svg|x"), Run("<xsl:value-of select='name(*)'/>|<xsl:value-of select='*/@id'/>"));
    }

    [Fact]
    public void OptionsReachParameters()
    {
      // Repeated --id values arrive in $ids joined by commas, and --p=v=w splits only at the first
      // equals sign, so p is v=w.
      Assert.Equal((0, "a,b|v=w"), Run("<xsl:value-of select='$ids'/>|<xsl:value-of select='$p'/>", "--id=a", "--id=b", "--p=v=w"));
    }

    [Fact]
    public void CssSetAndCssGet()
    {
      string style = "'fill:red;stroke:url(a:b)'";
      // CssSet rewrites the style as name: value pairs joined by a semicolon and space, replaces
      // fill in place and appends width; the colon inside url(a:b) is not read as a separator.
      Assert.Equal((0, "fill: blue; stroke: url(a:b); width: 2|url(a:b)"), Run($"<xsl:value-of select=\"h:CssSet(h:CssSet({style}, 'fill', 'blue'), 'width', '2')\"/>|<xsl:value-of select=\"h:CssGet({style}, 'stroke')\"/>"));
    }

    [Fact]
    public void ContainsIdMatchesWholeIds()
    {
      // Matching is by whole entry, so ab is absent from the list a,b.
      Assert.Equal((0, "true|false"), Run("<xsl:value-of select=\"h:containsId('a', $ids)\"/>|<xsl:value-of select=\"h:containsId('ab', $ids)\"/>", "--id=a", "--id=b"));
    }

    [Fact]
    public void CssGetOfAbsentPropertyFails()
    {
      // Asking for an absent property makes the run exit nonzero.
      Assert.NotEqual(0, Run("<xsl:value-of select=\"h:CssGet('fill:red', 'stroke')\"/>").Item1);
    }
  }
}
