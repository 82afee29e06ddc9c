using System;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;

namespace FontProcessors
{
    public class FontProcessor
    {
    }
}

[ContentProcessor]
public class FontProcessor : FontDescriptionProcessor
{
    /// <summary>
    /// "messages.txt" is resolved against the current working directory, and registering it makes
    /// the font rebuild whenever that file changes.
    /// </summary>
    public override SpriteFontContent Process(FontDescription input, ContentProcessorContext context)
    {
        // Get the full path to the message file.
        String fullPath = Path.GetFullPath("messages.txt");

        // Register the message file as a dependency.
        context.AddDependency(fullPath);

        // Method for reading a text file.
        string text = File.ReadAllText(fullPath, Encoding.UTF8);

        // For each character in the message file, add it to the
        // character list.
        foreach (char c in text)
            input.Characters.Add(c);

        // Characters must be added before this call, since the base processor builds glyphs from
        // that set.
        return base.Process(input, context);
    }
}
