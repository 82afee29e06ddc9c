// Stand-in for XNA Framework 3.1 (not the real library): the content manager loads the
// source assets (.fx, .spritefont, .png) from RootDirectory beside the exe.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;
using D = System.Drawing;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message, Exception inner) : base(message, inner) { }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        public string RootDirectory { get; set; } = "";

        public T Load<T>(string assetName)
        {
            object asset;
            if (loaded.TryGetValue(assetName, out asset)) return (T)asset;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName.Replace('\\', Path.DirectorySeparatorChar));
            try
            {
                if (typeof(T) == typeof(Effect)) asset = new Effect(File.ReadAllText(path + ".fx"));
                else if (typeof(T) == typeof(Texture2D)) asset = new Texture2D(new D.Bitmap(File.OpenRead(path + ".png")));
                else if (typeof(T) == typeof(SpriteFont)) asset = LoadFont(path + ".spritefont");
                else throw new NotSupportedException(typeof(T).Name);
            }
            catch (Exception e)
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". " + e.Message, e);
            }
            loaded[assetName] = asset;
            return (T)asset;
        }

        static SpriteFont LoadFont(string file)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            string name = xml.SelectSingleNode("//FontName").InnerText;
            float size = float.Parse(xml.SelectSingleNode("//Size").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            // Only FontName and Size are read, so Spacing, Style and the character regions are
            // ignored and any character draws, where an XNA SpriteFont throws on a character it
            // holds no glyph for.
            return new SpriteFont(new D.Font(name, size, D.GraphicsUnit.Point));
        }
    }
}
