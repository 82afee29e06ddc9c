/*
 * Runs FontProcessor against a messages.txt in a fresh temporary folder made the current
 * directory. It runs first without the file, to see the processor fail, then with it, to check the
 * character map and the dependency recorded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Xunit;

/// <summary>FontProcessor run as the content build runs it, from the folder of messages.txt.</summary>
public class FontProcessorTests
{
    /// <summary>
    /// Keeps every path passed to AddDependency, in order, for the final assertion.
    /// </summary>
    class RecordingContext : ContentProcessorContext
    {
        public readonly List<string> Dependencies = new List<string>();
        public override void AddDependency(string filename) { Dependencies.Add(filename); }
    }

    [Fact]
    public void Adds_each_character_of_messages_txt_once_and_depends_on_it_and_fails_without_it()
    {
        string folder = Path.Combine(Path.GetTempPath(), "fontprocessor-" + System.Guid.NewGuid());
        Directory.CreateDirectory(folder);
        // The working directory is process-wide, so it is restored in finally before the folder is
        // deleted.
        string before = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(folder);
            RecordingContext context = new RecordingContext();
            FontDescription description = new FontDescription("MS UI Gothic", 12, 0);
            description.Characters.Add('A');
            Assert.Throws<FileNotFoundException>(() => new FontProcessor().Process(description, context));

            File.WriteAllText("messages.txt", "得点A:得点", System.Text.Encoding.UTF8);
            SpriteFontContent font = new FontProcessor().Process(description, context);
            // Expected map: '得点A:得点' plus the described 'A' gives ':', 'A', '得' and '点' once each,
            // in code-point order.
            Assert.Equal(":A得点", new string(font.CharacterMap.ToArray()));
            Assert.Equal(Path.GetFullPath("messages.txt"), context.Dependencies.Last());
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
            Directory.Delete(folder, true);
        }
    }
}
