/*
 * Unit tests call static members of Program and check each observable result: return values, out
 * and ref parameters, in-place changes to an array and a StringBuilder, delegate callbacks, a
 * struct passed by ref, and a thrown COMException.
 */
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace CallC.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void SumAddsItsArguments()
        {
            Assert.Equal(3, Program.Sum(1, 2));
        }

        [Fact]
        public void SquareWritesTheSquareToItsOutParameter()
        {
            int a;
            // Square reports its result only through the out parameter, so a needs no value before
            // the call.
            Program.Square(2, out a);
            Assert.Equal(4, a);
        }

        [Fact]
        public void Square2SquaresItsRefParameterInPlace()
        {
            int b = 3;
            Program.Square2(ref b);
            Assert.Equal(9, b);
        }

        [Fact]
        public void DoubleElementsDoublesTheFirstNElementsOnly()
        {
            int[] c = { 1, 2, 3 };
            Program.DoubleElements(c, c.Length);
            Assert.Equal(new[] { 2, 4, 6 }, c);
            // With a count of 2, only the first two elements double: {2,4,6} becomes {4,8,6}, and
            // the third stays 6.
            Program.DoubleElements(c, 2);
            Assert.Equal(new[] { 4, 8, 6 }, c);
        }

        [Fact]
        public void DoCallbackCallsTheDelegateWithItsArgument()
        {
            int received = 0;
            // The lambda captures received, so its value is visible after the call returns.
            Program.DoCallback(a => received = a, 1);
            Assert.Equal(1, received);
        }

        [Fact]
        public void DoComplexCallbackReturnsTheDelegatesResult()
        {
            Assert.Equal(3, Program.DoComplexCallback(Program.Adder, 1, 2));
            // With 1 and 2, Adder gives 3 and Multiplier gives 2, so each delegate yields a
            // different result.
            Assert.Equal(2, Program.DoComplexCallback(Program.Multiplier, 1, 2));
        }

        [Fact]
        public void AddCoordinatesWritesTheSumIntoTheRefStruct()
        {
            Coordinate c1 = new Coordinate { x = 1, y = 2, z = 3 };
            Coordinate c2 = new Coordinate { x = 4, y = 5, z = 6 };
            Coordinate c3 = new Coordinate();
            Program.AddCoordinates(c1, c2, ref c3);
            Assert.Equal((5, 7, 9), (c3.x, c3.y, c3.z));
        }

        [Theory]
        [InlineData("Hello world!", "!dlrow olleH")]
        [InlineData("Grüße", "eßürG")]
        [InlineData("", "")]
        public void ReverseReversesTheTextInPlace(string text, string expected)
        {
            StringBuilder sb = new StringBuilder(text);
            Program.Reverse(sb);
            Assert.Equal(expected, sb.ToString());
        }

        [Fact]
        public void BeCarefulThrowsAManagedException()
        {
            Assert.Throws<COMException>(() => Program.BeCareful());
        }
    }
}
