/*
 * Opens a window with a volume-bar strip above a waveform, registers both controls when two
 * command-line arguments are given, and feeds them generated test samples every 200 ms until the
 * window is closed.
 */
using System;
using System.Windows.Forms;
using GTVisualization;

namespace GTVisualizationExample
{
    internal static class Program
    {
        // 用法：GTVisualizationExample.exe [注册名 注册码]
        [STAThread]
        private static void Main(string[] args)
        {
            Form form = new Form();
            form.Text = "GTVisualization";
            form.ClientSize = new System.Drawing.Size(400, 300);

            //DrawModel 0：音量柱；DrawModel 1：波形
            UserControlGTVisualization tick = new UserControlGTVisualization();
            tick.DrawModel = 0;
            tick.Dock = DockStyle.Top;
            tick.Height = 150;
            UserControlGTVisualization wave = new UserControlGTVisualization();
            wave.DrawModel = 1;
            wave.Dock = DockStyle.Fill;
            // Fill is added before Top so docking gives the Top strip its 150 pixels first and the
            // waveform takes the rest.
            form.Controls.Add(wave);
            form.Controls.Add(tick);

            if (args.Length >= 2)
            {
                tick.RegisterGT(args[0], args[1]);
                wave.RegisterGT(args[0], args[1]);
            }

            Timer timer = new Timer();
            timer.Interval = 200;
            // A Forms timer raises Tick on the UI thread, so the controls can be updated and
            // invalidated directly.
            timer.Tick += (sender, e) =>
            {
                tick.MakeTestData();
                tick.Invalidate();
                wave.MakeTestData();
                wave.Invalidate();
            };
            timer.Start();

            Application.Run(form);
        }
    }
}
