/*
 * Emulates a browser session against the running sites using HttpClient. Get and Post each replace
 * the current Url and Html. Post rebuilds the form from that Html, so it must come after a Get,
 * and each call builds on the page the previous call returned. Cookies stay in the handler's
 * container and redirects are followed, so Url holds the final address. Get and Post return the
 * same instance, which lets a test chain a whole page flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Belvalia.Tests
{
    /// <summary>
    /// Drives a running site as a browser would: GET a page, then post its form back with the
    /// fields a user changed and the control that posts (a button's name or __EVENTTARGET),
    /// keeping cookies and following redirects.
    /// </summary>
    public sealed class Browser : IDisposable
    {
        /// <summary>
        /// The offset comes from BELVALIA_PORT_OFFSET and is 0 if unset; for example, 10 puts the
        /// admin site on port 8090 and the calculator on 8091. A non-numeric value makes int.Parse
        /// throw when the class is first used.
        /// </summary>
        private static readonly int Offset = int.Parse(Environment.GetEnvironmentVariable("BELVALIA_PORT_OFFSET") ?? "0");
        public static readonly string Admin = "http://127.0.0.1:" + (8080 + Offset);
        public static readonly string Calculator = "http://127.0.0.1:" + (8081 + Offset);

        private readonly HttpClient _client;
        /// <summary>
        /// Set once a favicon request succeeds at its own path; until then Show requests the icon
        /// after each page.
        /// </summary>
        private bool _hasIcon;

        public Browser()
        {
            // Each Browser has its own cookie container, so each instance is a separate session.
            _client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
            _client.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0");
        }

        /// <summary>The address and the HTML of the page last shown.</summary>
        public Uri Url { get; private set; }
        public string Html { get; private set; }

        public Browser Get(string url)
        {
            // A relative url resolves against the current page. Before any page has been shown,
            // url must be absolute, because it is also used as the base.
            return Show(_client.GetAsync(new Uri(Url ?? new Uri(url), url)).Result);
        }

        /// <summary>
        /// Posts the page's form. Fields are matched by the end of their names (e.g. "$PasswordText");
        /// submit names a button whose name ends so; target and argument fill __EVENTTARGET and
        /// __EVENTARGUMENT; files are (field, file name, bytes).
        /// </summary>
        public Browser Post(IDictionary<string, string> fields = null, string submit = null, string target = null,
            string argument = null, params Tuple<string, string, byte[]>[] files)
        {
            // Starts from what the page would submit on its own: the named inputs and selects with
            // their rendered values.
            var form = new List<KeyValuePair<string, string>>();
            foreach (Match input in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
                // Buttons and file inputs are never sent by default, and checkboxes or radios only
                // when marked checked, as a browser does.
                if (name == null || type == "file" || type == "submit" || type == "button" || type == "image"
                    || ((type == "checkbox" || type == "radio") && !Regex.IsMatch(input.Value, @"\bchecked\b")))
                {
                    continue;
                }
                // A checked checkbox without a value is sent as "on", the HTML default; other
                // inputs without a value send an empty string.
                form.Add(new KeyValuePair<string, string>(name, Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "")));
            }
            foreach (Match select in Regex.Matches(Html, @"<select\b[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[1].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().ToList();
                // A select sends the option marked selected, or its first option when none is
                // marked.
                var chosen = options.FirstOrDefault(o => Regex.IsMatch(o.Value, @"\bselected\b")) ?? options.FirstOrDefault();
                if (chosen != null)
                {
                    form.Add(new KeyValuePair<string, string>(Attribute(select.Value, "name"), Attribute(chosen.Value, "value")));
                }
            }
            foreach (var field in fields ?? new Dictionary<string, string>())
            {
                // The caller's key is treated as a suffix and matched to the first form field
                // whose name ends with it, such as "$PasswordText". If nothing matches, the key
                // itself is used as the field name. Any existing entry with that name is replaced,
                // so each field appears only once.
                string name = form.Select(f => f.Key).FirstOrDefault(k => k.EndsWith(field.Key, StringComparison.Ordinal)) ?? field.Key;
                form.RemoveAll(f => f.Key == name);
                form.Add(new KeyValuePair<string, string>(name, field.Value));
            }
            if (submit != null)
            {
                // The button's full name is searched for among every name attribute in the page;
                // First throws if none ends with submit. The server learns which button was
                // pressed from its name being posted.
                string name = Regex.Matches(Html, @"name=""([^""]*)""").Cast<Match>().Select(m => m.Groups[1].Value)
                    .First(n => n.EndsWith(submit, StringComparison.Ordinal));
                form.Add(new KeyValuePair<string, string>(name, "submit"));
            }
            // Both event fields are always reset, so a value rendered in the page's hidden fields
            // is not posted again unless the caller gives it.
            Set(form, "__EVENTTARGET", target ?? "");
            Set(form, "__EVENTARGUMENT", argument ?? "");

            // The action is HTML-decoded, since the page encodes & as &amp;, and is resolved
            // against the current Url. An empty or missing action posts back to the current page.
            string action = WebUtility.HtmlDecode(Attribute(Regex.Match(Html, @"<form\b[^>]*>").Value, "action") ?? "");
            HttpContent content = new FormUrlEncodedContent(form);
            // If any files are given, the whole form switches to multipart: the same fields plus
            // each file under its matched field name.
            if (files.Length > 0)
            {
                var multipart = new MultipartFormDataContent();
                foreach (var f in form)
                {
                    multipart.Add(new StringContent(f.Value), f.Key);
                }
                foreach (var file in files)
                {
                    string name = Regex.Matches(Html, @"name=""([^""]*)""").Cast<Match>().Select(m => m.Groups[1].Value)
                        .First(n => n.EndsWith(file.Item1, StringComparison.Ordinal));
                    multipart.Add(new ByteArrayContent(file.Item3), name, file.Item2);
                }
                content = multipart;
            }
            // Url must already be set, because the action is resolved against it.
            return Show(_client.PostAsync(new Uri(Url, action), content).Result);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        private Browser Show(HttpResponseMessage response)
        {
            // After redirects are followed, the response's request is the last one made, so this
            // is the final address.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            // After each page a browser asks for the site's icon until it has one.
            if (!_hasIcon)
            {
                using (var icon = _client.GetAsync(new Uri(Url, "/favicon.ico")).Result)
                {
                    // A redirect away from /favicon.ico, for example to a log-on page, does not
                    // count as having the icon.
                    _hasIcon = icon.IsSuccessStatusCode && icon.RequestMessage.RequestUri.AbsolutePath == "/favicon.ico";
                }
            }
            return this;
        }

        private static void Set(List<KeyValuePair<string, string>> form, string name, string value)
        {
            // Removes every existing entry with this name before adding the new one.
            form.RemoveAll(f => f.Key == name);
            form.Add(new KeyValuePair<string, string>(name, value));
        }

        private static string Attribute(string tag, string name)
        {
            // Matches name="..." or name='...' without regard to case; group 2 holds a
            // double-quoted value and group 3 a single-quoted one. Unquoted values do not match
            // and give null.
            Match m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }
    }
}
