/*
 * Reads every file under the current folder and its subfolders as text lines, skipping names
 * ending in .exe or .pdb. It adds up file, line and character totals and tracks the longest line,
 * then prints a summary.
 */
using System;
using System.Linq;
using System.IO;

namespace count_lines {
    class Program {
        static void Main(string[] args) {
            Console.WriteLine("Grabbing files...");
            int curlen = Environment.CurrentDirectory.Length;
            string[] files = Directory.GetFiles(Environment.CurrentDirectory, "*", SearchOption.AllDirectories);

            // totalReadableLines counts only lines longer than two characters after trimming, so
            // blank lines and lone braces are left out.
            int totalLines = 0, totalReadableLines = 0, totalFiles = 0, totalCharacters = 0, longestLine = 0;
            string longestText = null;

            Console.WriteLine("Now counting lines...");
            foreach (string file in files) {
                if (!file.EndsWith(".exe") && !file.EndsWith(".pdb")) {
                    string[] lines = File.ReadAllLines(file);
                    totalFiles++;
                    totalLines += lines.Length;

                    totalReadableLines += lines.Count(text => text.Trim().Length > 2);
                    totalCharacters += lines.Sum(t => t.Length);

                    // Starting at curlen prints the path from the current folder on,
                    // e.g. folder C:\src (length 6) and file C:\src\a.cs print as \a.cs.
                    Console.WriteLine("READ {0} LINES - {1}", lines.Length, file.Substring(curlen));
                    foreach (string text in lines) {
                        int linelen = text.Length;
                        // Strict greater-than keeps the first of equally long lines, and
                        // longestText stays null when every line is empty.
                        if (linelen > longestLine) {
                            longestLine = linelen;
                            longestText = text;
                        }
                    }
                }
            }
            Console.WriteLine("-------- FINISHED! --------");
            Console.WriteLine("Statistics:");
            Console.WriteLine("\t{0} Total Files", totalFiles);
            Console.WriteLine("\t{0} Total Lines", totalLines);
            Console.WriteLine("\t{0} Total Chars", totalCharacters);
            // Integer division truncates: 250 characters over 3 readable lines prints 83. The
            // dividend still counts the short lines.
            Console.WriteLine("\tAverage chars per line: {0}", totalReadableLines > 0 ? totalCharacters / totalReadableLines : 0);
            Console.WriteLine();
            Console.WriteLine("{0} Total Lines of Code", totalReadableLines);
            Console.WriteLine();
            Console.WriteLine("Longest line was {0} chars:", longestLine);
            Console.WriteLine("\t{0}", longestText?.Trim());
            // Waits for Enter so the console stays open.
            Console.ReadLine();
        }
    }
}
