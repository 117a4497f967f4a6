// Stand-in for the WelnoLio RSS reader, which can't be had here. It holds only the members that
// TrayCalendar's MainForm uses, written from those callers: it reads an RSS 2.0 feed's items
// through .NET's own web request and XML classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace WelnoLio
{
    public class RssItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class RssFeed
    {
        public RssFeed()
        {
            Items = new List<RssItem>();
        }

        public List<RssItem> Items { get; private set; }

        /// <summary>Why the feed could not be read; null when it was.</summary>
        public string ErrorMessage { get; set; }
    }

    public static class RssReader
    {
        /// <summary>Never throws: on any failure the feed has no items and says why.</summary>
        public static RssFeed GetFeed(string url)
        {
            RssFeed feed = new RssFeed();
            try
            {
                XmlDocument document = new XmlDocument();
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    document.Load(stream);
                }
                foreach (XmlNode node in document.SelectNodes("/rss/channel/item"))
                {
                    XmlNode title = node.SelectSingleNode("title"), description = node.SelectSingleNode("description");
                    feed.Items.Add(new RssItem
                    {
                        Title = title == null ? null : title.InnerText,
                        Description = description == null ? null : description.InnerText
                    });
                }
            }
            catch (Exception ex)
            {
                feed.Items.Clear();
                feed.ErrorMessage = ex.Message;
            }
            return feed;
        }
    }
}
