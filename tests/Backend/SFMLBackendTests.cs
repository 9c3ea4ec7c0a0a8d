/*
 * Checks the SFML back end through a real window: key state across frames, drawing that reaches
 * the main surface, additive blending and star filling. Each test takes the shared display from
 * BackendFixture.Use, paints between BeginPaint and EndPaint, and reads pixels back with
 * BackendFixture.PixelAt.
 */
using System;
using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using SelbeVel.Graphics;
using SFMLImplementation;
using Xunit;

namespace Tests.Backend
{
    public class SFMLBackendTests
    {
        [Fact]
        public void KeyIsPressedOnlyInTheFrameItGoesDown()
        {
            SFMLDisplay display = BackendFixture.Use();
            // Clears any keys left held by earlier tests, so Z next counts as newly pressed.
            Keyboard.SetState(new Key[0], "");
            Keyboard.SetState(new[] { Key.Z }, "z");
            Assert.True(Keyboard.IsPressed(Key.Z));
            Assert.Equal("z", Keyboard.TypedText);
            // Z is still held and no new text comes in, so Z is down but no longer newly pressed.
            Keyboard.SetState(new[] { Key.Z }, "");
            Assert.True(Keyboard.IsDown(Key.Z));
            Assert.False(Keyboard.IsPressed(Key.Z));
            // No key is held on the virtual display, so the next real frame lets Z go.
            Assert.True(display.BeginFrame());
            Assert.False(Keyboard.IsDown(Key.Z));
        }

        [Fact]
        public void RectangleAndCentredImageReachTheMainSurface()
        {
            SFMLDisplay display = BackendFixture.Use();
            IBitmap white = display.CreateBitmap(4, 4);
            for (int i = 0; i < 16; i++)
            {
                white.SetPixel(new Coord2D(i % 4, i / 4), Palette.WHITE);
            }
            Painter g = display.BeginPaint();
            g.DrawRectangle(new Rectangle(10, 10, 20, 20), Palette.BLUE);
            g.DrawImage(new Image(white), 100, 100);
            display.EndPaint();
            // Blue at (15,25) shows the rectangle spans 20 pixels from (10,10), rather than ending
            // at (20,20).
            AssertColor(Palette.BLUE, BackendFixture.PixelAt(15, 25));
            AssertColor(Palette.BLACK, BackendFixture.PixelAt(35, 15));
            // The 4x4 image centred on (100,100) covers 98 to 101 on each axis.
            AssertColor(Palette.WHITE, BackendFixture.PixelAt(98, 98));
            AssertColor(Palette.WHITE, BackendFixture.PixelAt(101, 101));
            AssertColor(Palette.BLACK, BackendFixture.PixelAt(102, 100));
            AssertColor(Palette.BLACK, BackendFixture.PixelAt(100, 97));
        }

        [Fact]
        public void AddBlendModeAddsColours()
        {
            SFMLDisplay display = BackendFixture.Use();
            Painter g = display.BeginPaint();
            g.DrawRectangle(new Rectangle(0, 0, 50, 50), new Color(100, 0, 200, 255));
            g.AddBlendModeChange(BLEND_MODE.ADD);
            g.DrawRectangle(new Rectangle(20, 20, 50, 50), new Color(50, 60, 100, 255));
            display.EndPaint();
            // At (30,30) both rectangles overlap: 100+50=150, 0+60=60, and 200+100=300 clamps to
            // 255.
            AssertColor(new Color(150, 60, 255, 255), BackendFixture.PixelAt(30, 30));
            // Only the second rectangle covers (60,60), and it is added onto black.
            AssertColor(new Color(50, 60, 100, 255), BackendFixture.PixelAt(60, 60));
            // A new paint starts again from alpha blending.
            Assert.Equal(BLEND_MODE.ALPHA, display.BeginPaint().GetLastAddedBlendMode());
        }

        [Fact]
        public void StarFillsItsCentreAndTipsButNotItsNotches()
        {
            SFMLDisplay display = BackendFixture.Use();
            Painter g = display.BeginPaint();
            g.DrawStarPoligon(128, 120, 40, 5, -MathF.PI / 2, Palette.WHITE, 1);
            display.EndPaint();
            AssertColor(Palette.WHITE, BackendFixture.PixelAt(128, 120));
            // (128,88) lies 32 pixels above the centre, on the tip that the angle −π/2 points up.
            AssertColor(Palette.WHITE, BackendFixture.PixelAt(128, 88));
            // Between two tips, at 3/4 of the radius: inside a pentagon, outside the star.
            AssertColor(Palette.BLACK, BackendFixture.PixelAt(145, 95));
            AssertColor(Palette.BLACK, BackendFixture.PixelAt(92, 84));
        }

        private static void AssertColor(Color aExpected, Color aActual)
        {
            // Compares the channels as one tuple, so a failure shows all four.
            Assert.Equal((aExpected.R, aExpected.G, aExpected.B, aExpected.A), (aActual.R, aActual.G, aActual.B, aActual.A));
        }
    }
}
