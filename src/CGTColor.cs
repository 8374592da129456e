/*
 * Holds the fixed ARGB colors the visualization control paints with: a black background, a green
 * baseline and wave fill, and two sets of low, mid and high tick colors. The background grid set
 * uses 0x80 channels and the live level set uses 0xff channels.
 */
using System.Drawing;

namespace GTVisualization
{
    /// <summary>
    /// The fields are public, static and writable, so a change affects every control the next time
    /// it paints.
    /// </summary>
    internal class CGTColor
    {
        //背景颜色
        public static Color colorBack = Color.FromArgb(0xff, 0x00, 0x00, 0x00);
        //背景线颜色
        public static Color colorBackLine = Color.FromArgb(0xff, 0x00, 0xff, 0x00);
        //波浪颜色
        public static Color colorWave = Color.FromArgb(0xff, 0x00, 0xff, 0x00);
        //Tick颜色-低
        public static Color colorBackTickLow = Color.FromArgb(0xff, 0x00, 0x80, 0x80);
        //Tick颜色-中
        public static Color colorBackTickMid = Color.FromArgb(0xff, 0x80, 0x80, 0x00);
        //Tick颜色-高
        public static Color colorBackTickHight = Color.FromArgb(0xff, 0x80, 0x00, 0x00);
        //音量声音颜色-低
        public static Color colorTickLow = Color.FromArgb(0xff, 0x00, 0xff, 0x00);
        //音量声音颜色-中
        public static Color colorTickMid = Color.FromArgb(0xff, 0xff, 0xff, 0x00);
        //音量声音颜色-高
        public static Color colorTickHight = Color.FromArgb(0xff, 0xff, 0x00, 0x00);
    }
}
