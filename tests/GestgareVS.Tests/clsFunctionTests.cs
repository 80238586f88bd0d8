/*
 * Tests clsFunction.EstraiColore on split colour strings.
 */
using System;
using GestgareVS;
using Xunit;

namespace GestgareVS.Tests
{
    public class clsFunctionTests
    {
        [Fact]
        public void EstraiColore_StoredColour_GivesArgb()
        {
            // The trailing ';' adds a fifth, empty part; four numbers must still give the matching
            // ARGB value.
            System.Drawing.Color oColore = clsFunction.EstraiColore("255;0;128;64;".Split(';'));
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 128, 64).ToArgb(), oColore.ToArgb());
        }

        [Fact]
        public void EstraiColore_FewerThanFourParts_Throws()
        {
            // Two parts are too few and throw IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => clsFunction.EstraiColore("255;0".Split(';')));
        }
    }
}
