// Stand-in for the vendor's HTML viewer (Syncfusion.Windows.Forms.HTMLUI): HtmlAgilityPack parses
// the page; the control shows its text in reading order, each image by its alt text or id and
// each link or element with an id as a flat button. A click raises Click on that element and on
// each of its ancestors up to the body, with the clicked element as RootSender.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;

namespace Syncfusion.Windows.Forms.HTMLUI
{
	public delegate void LinkForwardEventHandler(object sender, LinkForwardEventArgs e);

	public class LinkForwardEventArgs : EventArgs
	{
		private string path;
		private bool cancel;

		public LinkForwardEventArgs(string path)
		{
			this.path = path;
		}

		public string Path { get { return path; } }

		/// <summary>Set by a handler to stop the control from following the link.</summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}

	/// <summary>The arguments of a Click that bubbles up from the element clicked.</summary>
	public class BubblingEventArgs : EventArgs
	{
		private object rootSender;

		public BubblingEventArgs(object rootSender)
		{
			this.rootSender = rootSender;
		}

		public object RootSender { get { return rootSender; } }
	}

	public interface IHTMLElement
	{
		event EventHandler Click;
		ElementFormat Format { get; }
	}

	/// <summary>How an element is shown; only its cursor is kept.</summary>
	public class ElementFormat
	{
		private BaseElement owner;
		private Cursor cursor = Cursors.Default;

		internal ElementFormat(BaseElement owner)
		{
			this.owner = owner;
		}

		public Cursor Cursor
		{
			get { return cursor; }
			set
			{
				cursor = value;
				if (owner.View != null)
					owner.View.Cursor = value;
			}
		}
	}

	public class BaseElement : IHTMLElement
	{
		private HtmlNode node;
		private BaseElement parent;
		private ElementFormat format;
		internal Control View;

		public event EventHandler Click;

		public BaseElement(HtmlNode node, BaseElement parent)
		{
			this.node = node;
			this.parent = parent;
			format = new ElementFormat(this);
		}

		public string ID { get { return node.GetAttributeValue("id", ""); } }
		public string Name { get { return node.Name; } }
		public BaseElement Parent { get { return parent; } }
		public HtmlAttributeCollection Attributes { get { return node.Attributes; } }
		public ElementFormat Format { get { return format; } }

		internal void RaiseClick(BubblingEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}
	}

	public class IMGElementImpl : BaseElement
	{
		public IMGElementImpl(HtmlNode node, BaseElement parent) : base(node, parent)
		{
		}
	}

	public class AElementImpl : BaseElement
	{
		public AElementImpl(HtmlNode node, BaseElement parent) : base(node, parent)
		{
		}
	}

	/// <summary>The elements of the page shown.</summary>
	public class HTMLDocument
	{
		internal readonly List<BaseElement> Elements = new List<BaseElement>();

		/// <summary>The elements with the tag name given, in page order.</summary>
		public IHTMLElement[] GetElementsByName(string name)
		{
			return Elements.FindAll(delegate(BaseElement e) { return string.Compare(e.Name, name, true) == 0; }).ToArray();
		}

		/// <summary>The element with the id given, or null.</summary>
		public IHTMLElement GetElementByUserId(string id)
		{
			return Elements.Find(delegate(BaseElement e) { return e.ID == id; });
		}
	}

	public class HTMLUIControl : FlowLayoutPanel
	{
		private static readonly string[] blocks = { "body", "p", "div", "br", "h1", "h2", "h3", "h4", "h5", "h6", "li", "ul", "ol", "tr", "table", "hr", "pre", "blockquote", "center" };
		private string text = "";
		private bool showTitle = true;
		private HTMLDocument document = new HTMLDocument();

		public event EventHandler LoadFinished;
		public event LinkForwardEventHandler LinkClicked;

		public HTMLUIControl()
		{
			WrapContents = true;
		}

		public bool ShowTitle
		{
			get { return showTitle; }
			set { showTitle = value; }
		}

		public HTMLDocument Document { get { return document; } }

		public static BubblingEventArgs GetBublingEventArgs(EventArgs e)
		{
			return e as BubblingEventArgs;
		}

		/// <summary>The page's HTML; setting it shows the page and raises LoadFinished.</summary>
		public override string Text
		{
			get { return text; }
			set
			{
				text = value == null ? "" : value;
				HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
				html.LoadHtml(text);
				if (html.DocumentNode.SelectSingleNode("//body") == null)
					html.LoadHtml("<body>" + text + "</body>");
				document = new HTMLDocument();
				SuspendLayout();
				while (Controls.Count > 0)
					Controls[0].Dispose();
				HtmlNode title = html.DocumentNode.SelectSingleNode("//title");
				if (showTitle && title != null)
					AddText(title.InnerText, new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold), true);
				Render(html.DocumentNode, null, Font);
				ResumeLayout();
				if (LoadFinished != null)
					LoadFinished(this, EventArgs.Empty);
			}
		}

		private void Render(HtmlNode node, BaseElement parent, Font font)
		{
			foreach (HtmlNode child in node.ChildNodes)
			{
				if (child.NodeType == HtmlNodeType.Text)
				{
					AddText(child.InnerText, font, false);
					continue;
				}
				if (child.NodeType != HtmlNodeType.Element || child.Name == "head" || child.Name == "script" || child.Name == "style")
					continue;
				BaseElement element = child.Name == "img" ? new IMGElementImpl(child, parent)
					: child.Name == "a" ? new AElementImpl(child, parent) : new BaseElement(child, parent);
				document.Elements.Add(element);
				bool block = Array.IndexOf(blocks, child.Name) != -1;
				if (block)
					Break();
				Font childFont = Regex.IsMatch(child.Name, "^(h[1-6]|b|strong|th)$") ? new Font(font, FontStyle.Bold) : font;
				string caption = child.Name == "img" ? child.GetAttributeValue("alt", element.ID) : Clean(child.InnerText);
				if (child.Name == "img" || child.Name == "a" || (element.ID != "" && child.SelectSingleNode("./*") == null))
					AddButton(element, caption, childFont);
				else
					Render(child, element, childFont);
				if (block)
					Break();
			}
		}

		private static string Clean(string html)
		{
			return WebUtility.HtmlDecode(Regex.Replace(html, @"\s+", " ")).Trim();
		}

		private void Break()
		{
			if (Controls.Count > 0)
				SetFlowBreak(Controls[Controls.Count - 1], true);
		}

		private void AddText(string html, Font font, bool breakAfter)
		{
			string s = Clean(html);
			if (s == "")
				return;
			Label label = new Label();
			label.Text = s;
			label.Font = font;
			label.AutoSize = true;
			label.MaximumSize = new Size(Math.Max(100, Width - 40), 0);
			Controls.Add(label);
			if (breakAfter)
				Break();
		}

		private void AddButton(BaseElement element, string caption, Font font)
		{
			if (caption == "")
				return;
			Button button = new Button();
			button.Text = caption;
			button.Name = element.ID;
			button.Font = new Font(font, font.Style | FontStyle.Underline);
			button.ForeColor = Color.Blue;
			button.AutoSize = true;
			button.FlatStyle = FlatStyle.Flat;
			button.FlatAppearance.BorderSize = element is IMGElementImpl ? 1 : 0;
			button.Click += delegate { OnElementClick(element); };
			element.View = button;
			Controls.Add(button);
		}

		/// <summary>
		/// Raises Click from the element up through its ancestors, then asks LinkClicked whether to
		/// follow a link; a link to a file on this machine that no handler cancels is shown.
		/// </summary>
		private void OnElementClick(BaseElement element)
		{
			BubblingEventArgs args = new BubblingEventArgs(element);
			for (BaseElement e = element; e != null; e = e.Parent)
				e.RaiseClick(args);
			HtmlAttribute href = element is AElementImpl ? element.Attributes["href"] : null;
			if (href == null)
				return;
			LinkForwardEventArgs link = new LinkForwardEventArgs(href.Value);
			if (LinkClicked != null)
				LinkClicked(this, link);
			if (!link.Cancel && File.Exists(href.Value))
				Text = File.ReadAllText(href.Value);
		}
	}
}
