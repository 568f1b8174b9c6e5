/*
 * Parses and rewrites CSS-style "name: value" lists and tests membership in comma-separated id
 * lists; Program registers it as an XSLT extension object.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace XsltRunner
{
  class Helper
  {
    Dictionary<string, string> GetCssProps(string att)
    {
      // Only the first colon splits an entry, so values may contain colons; an entry without a
      // colon, or a repeated name, throws.
      return att.Split(';', StringSplitOptions.RemoveEmptyEntries).ToDictionary(s => s.Split(':')[0].Trim(), s => s.Split(':', 2)[1].Trim());
    }
    public string CssSet(string att, string prop, string value)
    {
      Dictionary<string, string> props = GetCssProps(att);
      props[prop] = value;
      // Output is normalized, e.g. "a:1;b:2" becomes "a: 1; b: 2".
      return string.Join("; ", props.Keys.Select(k => k + ": " + props[k]));
    }
    public string CssGet(string att, string prop)
    {
      // A missing property throws KeyNotFoundException.
      return GetCssProps(att)[prop];
    }
    public bool containsId(string id, string ids)
    {
      // Matching is exact with no trimming, so "x" is not found in "w, x".
      return ids.Split(',').Contains(id);
    }
  }
}
