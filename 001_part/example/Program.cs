// Example: does the content pipeline's part for FontProcessor, and no more. Run it from the
// folder of messages.txt (002_XnaBoids/Content), as a content build of SpriteFont1 would.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;

class RecordingContext : ContentProcessorContext
{
    public readonly List<string> Dependencies = new List<string>();
    public override void AddDependency(string filename) { Dependencies.Add(filename); }
}

static class Program
{
    static void Main()
    {
        // SpriteFont1.spritefont: its CharacterRegion is &#32; to &#126;
        FontDescription description = new FontDescription("MS UI Gothic", 12, 0);
        for (char c = ' '; c <= '~'; c++) description.Characters.Add(c);

        RecordingContext context = new RecordingContext();
        SpriteFontContent font = new FontProcessor().Process(description, context);

        Console.WriteLine("dependency: " + string.Join(", ", context.Dependencies));
        Console.WriteLine(font.CharacterMap.Count + " characters: " + new string(font.CharacterMap.ToArray()));
    }
}
