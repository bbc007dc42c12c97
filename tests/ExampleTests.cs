/*
 * Runs the example program's verify command on a temporary three-line file, capturing the console,
 * and checks that exactly one message is printed.
 */
using System;
using System.IO;
using Xunit;

// Tests share the Console and the host's editing view
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ExampleTests
    {
        [Fact]
        public void VerifyPrintsEachMessage()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "He saw the cat.", "[locked]He saw the the cat.", "He saw <b>the the</b> cat.<br/>" });
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Example.Program.Main(new[] { "verify", file }));
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(file);
            }
            // Only the third line's error is expected: its tags don't count, so "the the" spans
            // 7-14 of "He saw the the cat.", and the [locked] line gives nothing.
            Assert.Equal("1. MS Word Grammar Checker | pu3/3 7-14 | Repeated Word" + Environment.NewLine, output.ToString());
        }
    }
}
