/*
 * Runs the payroll scrubber through its real entry point against files in a per-test temporary
 * directory, capturing what it prints. Each test writes fixed-width input lines, passes three
 * paths and checks the exit code, the console text and the good and bad output files.
 */
using System;
using System.IO;
using ScrubPayrollHoursFile.App_Code;
using Xunit;

namespace ScrubPayrollHoursFile.Tests
{
    // Console.SetOut is process-wide, so every test that captures the console stays in this class.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty directory,
        /// which Dispose deletes recursively.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

        public void Dispose() { Directory.Delete(_dir, true); }

        private string PathOf(string name) { return Path.Combine(_dir, name); }

        private static string Line(string store, string data, string ssn, string seq, string footer)
        {
            // A record is a 4-character store, data padded to 74, a 9-digit SSN, a 12-digit
            // sequence and a 2-character footer, 101 characters in all when the data fits.
            return store + data.PadRight(74) + ssn + seq + footer;
        }

        // Runs the program through its own entry point, as a command line does.
        private static (int code, string output) Run(params string[] args)
        {
            TextWriter original = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The argument array is wrapped in an object array so it is passed as Main's
                // single parameter; the int cast needs Main to return int.
                int code = (int)typeof(FileRow).Assembly.EntryPoint.Invoke(null, new object[] { args });
                return (code, output.ToString());
            }
            finally
            {
                // The console is restored even when the program throws, so later tests are not
                // left writing into this StringWriter.
                Console.SetOut(original);
            }
        }

        [Fact]
        public void Scrub_SplitsUniqueAndRepeatedStoreSsnAndRenumbers()
        {
            // Store 0001 and store 0002 each hold SSN 123456789 once, so the same SSN in different
            // stores counts as unique, while 555555555 and 999999999 repeat within their stores.
            File.WriteAllLines(PathOf("in.txt"), new[]
            {
                Line("0002", "last dup a", "999999999", "000000000007", "ZZ") + "past 101 is dropped",
                Line("0001", "single", "123456789", "000000000003", "AB"),
                Line("0002", "same ssn other store", "123456789", "000000000001", "CD"),
                Line("0001", "dup one", "555555555", "000000000002", "EF"),
                Line("0002", "last dup b", "999999999", "000000000004", "GH"),
                Line("0001", "dup two", "555555555", "000000000005", "IJ"),
            });

            var (code, _) = Run(PathOf("in.txt"), PathOf("good.txt"), PathOf("bad.txt"));

            Assert.Equal(0, code);
            // Good lines come out by store and are renumbered from 1, replacing their input
            // sequences 3 and 1.
            Assert.Equal(new[]
            {
                Line("0001", "single", "123456789", "000000000001", "AB"),
                Line("0002", "same ssn other store", "123456789", "000000000002", "CD"),
            }, File.ReadAllLines(PathOf("good.txt")));
            // The bad file numbers from 1 on its own, and a repeated pair keeps input order, so
            // sequence 7 precedes 4 and the text past column 101 is dropped.
            Assert.Equal(new[]
            {
                Line("0001", "dup one", "555555555", "000000000001", "EF"),
                Line("0001", "dup two", "555555555", "000000000002", "IJ"),
                Line("0002", "last dup a", "999999999", "000000000003", "ZZ"),
                Line("0002", "last dup b", "999999999", "000000000004", "GH"),
            }, File.ReadAllLines(PathOf("bad.txt")));
        }

        [Fact]
        public void Usage_WrongCountOrHelpFirst_PrintsUsageAndWritesNothing()
        {
            var (code, output) = Run(PathOf("in.txt"), PathOf("good.txt"));
            Assert.Equal(1, code);
            Assert.StartsWith("Wrong # of arguments.", output);
            Assert.Contains("Required Arguments: [PayrollHoursFile], [GoodOuputFile], [BadOutputFile]", output);

            (code, output) = Run("?", PathOf("good.txt"), PathOf("bad.txt"));
            Assert.Equal(1, code);
            Assert.DoesNotContain("Wrong # of arguments.", output);
            Assert.Contains("Required Arguments: [PayrollHoursFile], [GoodOuputFile], [BadOutputFile]", output);

            Assert.Empty(Directory.GetFiles(_dir));
        }

        [Fact]
        public void Errors_ShortLineOrUnwritableGoodFile_ReportAndReturnOne()
        {
            // The second line is shorter than a record, so the read fails before the good file
            // exists.
            File.WriteAllLines(PathOf("short.txt"), new[] { Line("0001", "ok", "123456789", "000000000001", "AB"), "0001 too short" });
            var (code, output) = Run(PathOf("short.txt"), PathOf("good.txt"), PathOf("bad.txt"));
            Assert.Equal(1, code);
            Assert.StartsWith("Error Reading '" + PathOf("short.txt"), output);
            Assert.False(File.Exists(PathOf("good.txt")));

            File.WriteAllLines(PathOf("in.txt"), new[] { Line("0001", "ok", "123456789", "000000000001", "AB") });
            (code, output) = Run(PathOf("in.txt"), PathOf(Path.Combine("missing", "good.txt")), PathOf("bad.txt"));
            Assert.Equal(1, code);
            Assert.StartsWith("Error Writing Output Files.", output);
            Assert.False(File.Exists(PathOf("bad.txt")));
        }
    }
}
