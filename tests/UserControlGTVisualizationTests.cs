/*
 * Checks the control by painting it into bitmaps and reading pixels back: the volume-bar grid with
 * its colour bands and cell sizes, the waveform centre line, that an unregistered control draws no
 * samples, that a clipped repaint matches a full one, and how sample arrays are stored. Helpers
 * build a 200x100 control, render it with DrawToBitmap, and count or compare pixels against the
 * three band colours.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTVisualization;
using Xunit;

namespace GTVisualization.Tests
{
    public class UserControlGTVisualizationTests
    {
        /// <summary>
        /// Colours are compared as ARGB integers so a named colour and a pixel read back from a
        /// bitmap compare equal.
        /// </summary>
        private static readonly int Low = CGTColor.colorBackTickLow.ToArgb();
        private static readonly int Mid = CGTColor.colorBackTickMid.ToArgb();
        private static readonly int High = CGTColor.colorBackTickHight.ToArgb();

        private static UserControlGTVisualization NewControl(int drawModel)
        {
            UserControlGTVisualization control = new UserControlGTVisualization();
            control.Size = new Size(200, 100);
            control.DrawModel = drawModel;
            return control;
        }

        private static Bitmap Paint(UserControlGTVisualization control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        //默认尺寸（10x2，间隔1）下第h行格子的颜色
        private static int Row(Bitmap bitmap, int h)
        {
            // Column 5 falls inside the first cell, and each row is 2 pixels high plus 1 of gap,
            // so row h sits 3h pixels above the bottom line at y 99.
            return bitmap.GetPixel(5, 99 - 3 * h).ToArgb();
        }

        //沿一行（或一列）数背景格子的个数
        private static int CountCells(Bitmap bitmap, bool alongRow, int at)
        {
            int count = 0;
            bool inCell = false;
            for (int i = 0; i < (alongRow ? bitmap.Width : bitmap.Height); i++)
            {
                int argb = (alongRow ? bitmap.GetPixel(i, at) : bitmap.GetPixel(at, i)).ToArgb();
                // A run of consecutive band-coloured pixels counts once, so the gaps between cells
                // split the runs.
                bool isCell = argb == Low || argb == Mid || argb == High;
                if (isCell && !inCell)
                {
                    count++;
                }
                inCell = isCell;
            }
            return count;
        }

        //两张图在区域内逐点相同
        private static void AssertSamePixels(Bitmap expected, Bitmap actual, Rectangle area)
        {
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    Assert.Equal(expected.GetPixel(x, y), actual.GetPixel(x, y));
                }
            }
        }

        [Fact]
        public void DefaultGridShowsLowMidHighBands()
        {
            Bitmap bitmap = Paint(NewControl(0));

            // With 10+1 pixels per column, 200/11 leaves 18 whole cells; with 2+1 per row, 100/3
            // leaves 33.
            Assert.Equal(18, CountCells(bitmap, true, 99));
            Assert.Equal(33, CountCells(bitmap, false, 5));
            Assert.Equal(Low, Row(bitmap, 16));
            Assert.Equal(Mid, Row(bitmap, 17));
            Assert.Equal(Mid, Row(bitmap, 26));
            Assert.Equal(High, Row(bitmap, 27));
        }

        [Fact]
        public void MovedPositionsMoveBandBordersWithMidInclusive()
        {
            UserControlGTVisualization control = NewControl(0);
            control.MidPosition = 0.4;
            control.HighPosition = 0.7;
            Bitmap bitmap = Paint(control);

            // 第13行高40、第23行高70，正好落在边界上，仍为中段
            Assert.Equal(Low, Row(bitmap, 12));
            Assert.Equal(Mid, Row(bitmap, 13));
            Assert.Equal(Mid, Row(bitmap, 23));
            Assert.Equal(High, Row(bitmap, 24));
        }

        [Fact]
        public void TickSizesChangeTheGrid()
        {
            UserControlGTVisualization control = NewControl(0);
            control.TickWidth = 20;
            control.TickHeight = 4;
            control.TickSeparate = 3;
            Bitmap bitmap = Paint(control);

            // Columns repeat every 23 pixels and rows every 7, so 200/23 and 100/7 leave 8 and 14
            // whole cells; y 97 lies inside the 4-pixel-high bottom row.
            Assert.Equal(8, CountCells(bitmap, true, 97));
            Assert.Equal(14, CountCells(bitmap, false, 5));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(5)]
        public void WaveModeShowsCentreLineOnBlack(int drawModel)
        {
            // 第一次绘画才把BackColor设为黑色，窗口随之重画
            UserControlGTVisualization control = NewControl(drawModel);
            Paint(control);
            Bitmap bitmap = Paint(control);

            // (100, 50) is the centre of the 200x100 control, and y 20 lies off the centre line.
            Assert.Equal(CGTColor.colorBackLine.ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(100, 20).ToArgb());
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void UnregisteredControlPaintsBackgroundAlone(int drawModel)
        {
            UserControlGTVisualization control = NewControl(drawModel);
            Paint(control);
            Bitmap background = Paint(control);

            // Wrong credentials return 0, and the later paint must then match the background
            // exactly even after test samples are made.
            Assert.Equal(0, control.RegisterGT("wrong", "wrong"));
            control.MakeTestData();
            Bitmap withSamples = Paint(control);

            AssertSamePixels(background, withSamples, new Rectangle(0, 0, 200, 100));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void PartialRepaintMatchesFullPaint(int drawModel)
        {
            UserControlGTVisualization control = NewControl(drawModel);
            Paint(control);
            Bitmap full = Paint(control);

            // 只重画控件中间的一小块，如被小窗口遮住后移开
            Rectangle clip = new Rectangle(20, 40, 60, 20);
            Bitmap partial = new Bitmap(200, 100);
            using (Graphics graphics = Graphics.FromImage(partial))
            {
                // The bitmap is first filled with BackColor, which the earlier paints have already
                // set, so only the control's own drawing can differ.
                graphics.Clear(control.BackColor);
                graphics.SetClip(clip);
                // OnPaint is protected, so it is reached by reflection to paint through a Graphics
                // clipped to the rectangle.
                MethodInfo onPaint = typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance);
                onPaint.Invoke(control, new object[] { new PaintEventArgs(graphics, clip) });
            }

            // Only pixels inside the clip are compared, since the rest of the partial bitmap was
            // never painted.
            AssertSamePixels(full, partial, clip);
        }

        [Fact]
        public void SamplesAreCopiedCappedFilledAndCleared()
        {
            UserControlGTVisualization control = NewControl(0);
            double[] values = new double[2000];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = i + 1;
            }
            control.PointValue = values;
            // Values are i+1, so index 1023 holding 1024 shows that the first 1024 are kept in
            // order and the rest are dropped.
            Assert.Equal(1024, control.PointCount);
            Assert.Equal(1024.0, control.PointValue[1023]);

            control.PointValue = new double[] { 7, 8, 9 };
            // A shorter assignment sets PointCount to its own length rather than keeping the
            // earlier 1024.
            Assert.Equal(3, control.PointCount);
            Assert.Equal(9.0, control.PointValue[2]);

            control.MakeTestData();
            Assert.Equal(483, control.PointCount);
            double[] testData = control.PointValue.Take(483).ToArray();
            Assert.All(testData, v => Assert.InRange(v, 0.0, 0.999999999));
            Assert.Contains(testData, v => v > 0);

            control.Clear();
            Assert.Equal(0, control.PointCount);
            // Clear resets the count and zeroes every stored element, not just the ones that were
            // in use.
            Assert.All(control.PointValue, v => Assert.Equal(0.0, v));
        }

        [Fact]
        public void ToolboxIconLoads()
        {
            Type type = typeof(UserControlGTVisualization);
            ToolboxBitmapAttribute attribute = (ToolboxBitmapAttribute)Attribute.GetCustomAttribute(type, typeof(ToolboxBitmapAttribute));

            // The icon resource named by ToolboxBitmap must load as a 16x16 image.
            Assert.Equal(new Size(16, 16), attribute.GetImage(type).Size);
        }
    }
}
