using System.Drawing;
using GTVisualization;
using Xunit;

namespace GTVisualization.Tests
{
    public class UserControlGTVisualizationTests
    {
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
            return bitmap.GetPixel(5, 99 - 3 * h).ToArgb();
        }

        [Fact]
        public void DefaultGridShowsLowMidHighBands()
        {
            Bitmap bitmap = Paint(NewControl(0));

            Assert.Equal(CGTColor.colorBackTickLow.ToArgb(), Row(bitmap, 16));
            Assert.Equal(CGTColor.colorBackTickMid.ToArgb(), Row(bitmap, 17));
            Assert.Equal(CGTColor.colorBackTickMid.ToArgb(), Row(bitmap, 26));
            Assert.Equal(CGTColor.colorBackTickHight.ToArgb(), Row(bitmap, 27));
        }
    }
}
