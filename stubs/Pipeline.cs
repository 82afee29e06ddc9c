// Stand-in for the XNA Framework 3.1 content pipeline (not the real library): the members
// that a font processor plug-in calls. The font processor rasterises nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;

namespace Microsoft.Xna.Framework.Content.Pipeline
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ContentProcessorAttribute : Attribute
    {
    }

    /// <summary>Handed in by the host that runs the processor (the content build).</summary>
    public abstract class ContentProcessorContext
    {
        public abstract void AddDependency(string filename);
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Graphics
{
    public class FontDescription
    {
        public FontDescription(string fontName, float size, float spacing)
        {
            FontName = fontName;
            Size = size;
            Spacing = spacing;
        }
        public string FontName { get; set; }
        public float Size { get; set; }
        public float Spacing { get; set; }
        public ICollection<char> Characters { get; } = new List<char>();
    }

    public class SpriteFontContent
    {
        /// <summary>The characters the font holds a glyph for, each once, in order.</summary>
        public List<char> CharacterMap { get; } = new List<char>();
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Processors
{
    public class FontDescriptionProcessor
    {
        public virtual SpriteFontContent Process(FontDescription input, ContentProcessorContext context)
        {
            SpriteFontContent font = new SpriteFontContent();
            font.CharacterMap.AddRange(input.Characters.Distinct().OrderBy(c => c));
            return font;
        }
    }
}
