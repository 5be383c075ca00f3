/*
 * Runs the count_lines program's entry point in a fresh temporary folder, captures its console
 * output, and checks the per-file lines and the closing statistics against known files. Run swaps
 * the current directory and console writer for the call and restores them afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests {
    // Runs the program's Main in a new folder that setup fills, with empty standard input.
    static string Run(Action<string> setup) {
        string dir = Directory.CreateTempSubdirectory().FullName, cwd = Environment.CurrentDirectory;
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        try {
            setup(dir);
            Environment.CurrentDirectory = dir;
            Console.SetOut(output);
            // With empty input, any read from standard input ends at once instead of waiting.
            Console.SetIn(new StringReader(""));
            Assembly.Load("count_lines").EntryPoint.Invoke(null, new object[] { new string[0] });
        } finally {
            Console.SetOut(stdout);
            Environment.CurrentDirectory = cwd;
            Directory.Delete(dir, true);
        }
        // Windows line endings become newlines so the assertions match on every platform.
        return output.ToString().Replace("\r\n", "\n");
    }

    [Fact]
    public void CountsEveryFileBelowTheFolderButExeAndPdb() {
        string output = Run(dir => {
            // The line lengths are 10+0+1+19+19+1 = 50 here and 13 in b.txt, giving the expected
            // 63 chars. Both return lines are 19 chars, and the first one is expected as the
            // longest, printed without its indent.
            File.WriteAllText(Path.Combine(dir, "a.cs"), "int a = 1;\n\n{\n  return a + 22222;\n  return b + 33333;\n}\n");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "hello world\nxx\n");
            // These lines are longer than any other, so counting them would also change the
            // longest line.
            File.WriteAllText(Path.Combine(dir, "skip.exe"), "a line much longer than every other line\n");
            File.WriteAllText(Path.Combine(dir, "skip.pdb"), "a line much longer than every other line\n");
        });
        char s = Path.DirectorySeparatorChar;
        Assert.Contains($"READ 6 LINES - {s}a.cs\n", output);
        Assert.Contains($"READ 2 LINES - {s}sub{s}b.txt\n", output);
        Assert.DoesNotContain("skip", output);
        Assert.EndsWith(string.Join("\n", "-------- FINISHED! --------", "Statistics:", "\t2 Total Files",
            "\t8 Total Lines", "\t63 Total Chars", "\tAverage chars per line: 15", "", "4 Total Lines of Code", "",
            "Longest line was 19 chars:", "\treturn a + 22222;", ""), output);
    }

    [Fact]
    public void EmptyFolderPrintsZerosAndAnEmptyLongestLine() {
        // The summary still prints for an empty folder, with a bare tab where the longest line
        // would go.
        string output = Run(dir => { });
        Assert.EndsWith(string.Join("\n", "\t0 Total Files", "\t0 Total Lines", "\t0 Total Chars",
            "\tAverage chars per line: 0", "", "0 Total Lines of Code", "", "Longest line was 0 chars:", "\t", ""),
            output);
    }
}
