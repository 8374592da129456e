/*
 * 控件仅仅进行展示，所有的数据处理和数据显示均外部控制，该控件将会通过属性开放一部分属性。
 * 
 * 绘画方式参考：1. https://www.codeproject.com/articles/5274/a-nice-waveform-drawing
 * 	            2. https://stackoverflow.com/questions/4128184/drawing-curved-lines
 * 	            3. https://stackoverflow.com/questions/33904664/how-to-fill-between-lines-using-system-drawing-graphics
 * 	            4. https://stackoverflow.com/questions/16747256/c-sharp-graphics-draw-gradient-around-shape
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GTVisualization
{
    /// <summary>
    /// Paints one of two views from a buffer the caller fills: a filled wave that is symmetric
    /// about the center line, or a column meter of stacked ticks.
    /// </summary>
    [ToolboxBitmap(typeof(UserControlGTVisualization), "ImageIcon")]
    public class UserControlGTVisualization : Control
    {
        /// <summary>
        /// DrawModel values: 1 selects the wave and 0 the tick meter. OnPaint sends any other value
        /// to the wave branch.
        /// </summary>
        private const Int32 GT_DRAWMODEL_WAVE = 0X01;
        private const Int32 GT_DRAWMODEL_TICK = 0X00;
        /// <summary>
        /// Both draw methods return this when RegisterGT has not set the flag. OnPaint discards the
        /// result, so the only visible effect is that no data is drawn.
        /// </summary>
        private const int NeterErrorNo_DLL_UnRegister = -100;

        //控件代表的波形绘画方式
        private Int32 _iDrawModel = GT_DRAWMODEL_TICK;
        //绘画的当前控件中点数(总点数最大不可超过GT_CommoMaxPointCount)
        private Int32 _iPointCount = 0;
        //绘画最大值
        private Double _doubleMaxValue = 0.0;
        /// <summary>
        /// Static, so all instances share the 1024 capacity. Each instance still allocates its own
        /// sample array and peak-hold array of that size when it is created.
        /// </summary>
        private static Int32 _iCommoMaxPointCount = 1024;
        //画图数据,update函数中自动计算、读取
        private Double[] _doublePoints = new Double[_iCommoMaxPointCount];
        //Wave两点之间的宽度
        private Int32 _iDrawWave_PointSpace = 2;
        //tick位置
        private Int32[] _iLastPositionTickPoints = new Int32[_iCommoMaxPointCount];
        //Tick显示是否通过DLL注册
        private Boolean _bIsRegistered = false;
        //Tick高位置之下的比率
        private Double _fHighPosition = 0.8;
        //Tick中位置之下的比率
        private Double _fMidPosition = 0.5;
        //Tick宽度
        private Int32 _iTickWidth = 10;
        //Tick高度
        private Int32 _iTickHeight = 2;
        //Tick间隔
        private Int32 _iTickSeparate = 1;

        private IContainer components = null;

        // 构造函数
        public UserControlGTVisualization()
        {
            // The field initializers hold logical pixel sizes. The constructor replaces them with
            // device pixels for the current screen DPI; at 144 DPI, 10 becomes 15 and 2 becomes 3.
            _iDrawWave_PointSpace = LogicalToDeviceUnits(2);
            _iTickWidth = LogicalToDeviceUnits(10);
            _iTickHeight = LogicalToDeviceUnits(2);
            _iTickSeparate = LogicalToDeviceUnits(1);
        }

        //逻辑像素按屏幕DPI/96换算为设备像素（Mono的Control没有.NET 4.7的LogicalToDeviceUnits）
        private new int LogicalToDeviceUnits(int value)
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Scales by the horizontal DPI of the desktop, so at 144 DPI the factor is 1.5 and
                // 10 becomes 15. A new Graphics is created and disposed on every call, including
                // every property read.
                return (int)Math.Round(value * graphics.DpiX / 96.0);
            }
        }

        //设备像素换算回逻辑像素，属性读出的值与写入的值同一单位
        private int DeviceToLogicalUnits(int value)
        {
            // Divides by the device size of 96 logical pixels, which equals the DPI. At 144 DPI
            // this gives 15 * 96 / 144 = 10, the value that was written.
            return (int)Math.Round(value * 96.0 / LogicalToDeviceUnits(96));
        }

        #region 属性

        //波形绘画方式 
        [Category("GTSetting")]
        [Description("Draw mode")]
        public int DrawModel
        {
            get { return _iDrawModel; }
            set
            {
                // Any integer is accepted here. Values other than 0 and 1 paint the wave.
                _iDrawModel = value;
                this.Invalidate();
            }
        }

        //Tick高位置之下的比率
        [Category("GTSetting")]
        [Description("High Position")]
        public double HighPosition
        {
            get { return _fHighPosition; }
            set
            {
                // This fraction of the control height is compared with each tick's rounded pixel
                // height from the bottom. At height 100, 0.8 gives 80, and ticks above that use
                // the high color.
                _fHighPosition = value;
                this.Invalidate();
            }
        }

        //Tick中位置之下的比率
        [Category("GTSetting")]
        [Description("Mid Position")]
        public double MidPosition
        {
            get { return _fMidPosition; }
            set
            {
                // Ticks whose top edge lies between this fraction and HighPosition, both
                // inclusive, use the mid color, and lower ticks use the low color. At height 100,
                // 0.5 gives 50.
                _fMidPosition = value;
                this.Invalidate();
            }
        }

        //Tick宽度
        [Category("GTSetting")]
        [Description("Tick width(px)")]
        public int TickWidth
        {
            get { return DeviceToLogicalUnits(_iTickWidth); }
            set
            {
                // Stored after DPI scaling and scaled back by the getter, so writing the read
                // value back keeps it; TickHeight and TickSeparate behave the same way.
                _iTickWidth = LogicalToDeviceUnits(value);
                this.Invalidate();
            }
        }

        //Tick高度
        [Category("GTSetting")]
        [Description("Tick height(px)")]
        public int TickHeight
        {
            get { return DeviceToLogicalUnits(_iTickHeight); }
            set
            {
                _iTickHeight = LogicalToDeviceUnits(value);
                this.Invalidate();
            }
        }

        //Tick间隔
        [Category("GTSetting")]
        [Description("Tick separate(px)")]
        public int TickSeparate
        {
            get { return DeviceToLogicalUnits(_iTickSeparate); }
            set
            {
                _iTickSeparate = LogicalToDeviceUnits(value);
                this.Invalidate();
            }
        }

        //Wave 两点之间距离属性
        [Category("GTSetting")]
        [Description("Wave point space(px)")]
        public Int32 DrawWave_PointSpace
        {
            get { return DeviceToLogicalUnits(_iDrawWave_PointSpace); }
            set
            {
                // This is the horizontal device-pixel step between wave vertices. A smaller step
                // fits more vertices, so fewer samples are merged into each one.
                _iDrawWave_PointSpace = LogicalToDeviceUnits(value);
                this.Invalidate();
            }
        }

        //获得最大点数,只读
        [Category("GTSetting")]
        [Description("Max point count")]
        public Int32 MaxPointCount
        {
            get
            {
                return _iCommoMaxPointCount;
            }
        }

        //获得/设置需要控制画的点数
        [Category("GTSetting")]
        [Description("Max point count")]
        public Int32 PointCount
        {
            get { return _iPointCount; }
            set
            {
                // Only the count changes here. The samples come from the PointValue setter or from
                // writes into the array its getter returns, and both draw methods read the buffer
                // up to this count.
                _iPointCount = value;
                this.Invalidate();
            }
        }

        //点数的值（不值得每次Update显示时画图都拷贝一份数组，所以采用属性返回的方式）
        [Category("GTSetting")]
        [Description("Max point count")]
        public Double[] PointValue
        {
            // Returns the live internal buffer, so writes into it appear on the next repaint
            // without any copying.
            get { return _doublePoints; }
            set
            {
                // Copies at most 1024 samples; a 2000-element array keeps only its first 1024. A
                // null array throws at the Length read.
                int maxCount = _iCommoMaxPointCount;
                if (value.Length < maxCount)
                {
                    maxCount = value.Length;
                }
                for (int i = 0; i < maxCount; i++)
                {
                    _doublePoints[i] = value[i];
                }
                // PointCount becomes the number copied. Unlike the other setters this does not
                // call Invalidate, so the caller must trigger the repaint.
                _iPointCount = maxCount;
            }
        }
        #endregion

        #region  函数

        /// <summary>
        /// 注册并控制控件使用（为了隐藏绘画功能，方便出售组件库）
        /// </summary>
        /// <param name="strRegName"></param>
        /// <param name="strRegCode"></param>
        /// <returns></returns>
        public int RegisterGT(String strRegName, String strRegCode)
        {
            // Both the name and the code must compare equal to the fixed strings before the draw
            // methods paint any data. A null name or null code throws at its CompareTo call.
            int iRegisteRet = strRegName.CompareTo("SampleOwner");
            int iCodeRet = strRegCode.CompareTo("REGISTRATION_CODE_PLACEHOLDER");
            if ((iRegisteRet == 0) && (iCodeRet == 0))
            {
                _bIsRegistered = true;
            }
            else
            {
                _bIsRegistered = false;
            }

            // Always returns 0. A failed match also clears any earlier registration, and the
            // result shows only in whether data is drawn.
            return 0;
        }

        public int Clear()
        {
            // Zeroes the whole capacity, not just the current count. It also resets the peak
            // markers and the running maximum, so heights rescale from scratch when new data
            // arrives.
            for (int i = 0; i < _iCommoMaxPointCount; i++)
            {
                _doublePoints[i] = 0;
                _iLastPositionTickPoints[i] = 0;
            }
            _iPointCount = 0;
            _doubleMaxValue = 0;
            Invalidate();

            return 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //自定义控件必须调用的函数，基类画窗口
            base.OnPaint(e);

            // Each draw method paints its background before any check, so the grid or baseline
            // still shows when the control is unregistered or empty.
            if (_iDrawModel == GT_DRAWMODEL_WAVE)
            {
                DrawWave(e);
            }
            else if (_iDrawModel == GT_DRAWMODEL_TICK)
            {
                DrawTick(e);
            }
            else
            {
                DrawWave(e);
            }
        }

        /// <summary>
        /// 绘画背景颜色函数，使用黑色背景
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private int DrawBackGround_WAVE(PaintEventArgs e)
        {
            //设置背景颜色
            this.BackColor = Color.Black;
            // Layout is taken from the client area's size, and the line is drawn at half its
            // height.
            Rectangle drawRect = this.ClientRectangle;
            // The baseline is a 3-pixel line across the full client width at half height. The wave
            // is filled after it and covers it where the wave has height.
            int width = drawRect.Width;
            int height = drawRect.Height / 2;
            Pen featurePen = new Pen(CGTColor.colorBackLine, 3.0f);
            Point positionA = new Point(0, height);
            Point positionB = new Point(width, height);
            e.Graphics.DrawLine(featurePen, positionA, positionB);
            featurePen.Dispose();

            return 0;
        }
        private int DrawBackGround_TICK(PaintEventArgs e)
        {
            //坐标轴右手系（右侧为X，下侧为y，右侧起点为（0，0））
            Rectangle drawRect = this.ClientRectangle;
            //控件宽度
            int width = drawRect.Width;
            //控件高度
            int height = drawRect.Height;
            //绘画偏离边界
            int offset = 0;
            // offset is 0 here, so the field is the whole client area.
            int fieldWidth = width - offset * 2;
            int fieldHeight = height - offset * 2;
            //Tick绘画基本单元
            int widthUnit = _iTickWidth;
            int heightUnit = _iTickHeight;
            int widthSeparate = _iTickSeparate;

            //Tick高度计算
            int tickHeightMidPos = (int)Math.Round(_fMidPosition * fieldHeight, 0);
            // Both thresholds are pixel heights measured from the bottom. A height of 100 with the
            // default fractions gives 50 and 80.
            int tickHeightHighPos = (int)Math.Round(_fHighPosition * fieldHeight, 0);

            //如果绘画单元和分割单元为0时，直接返回
            if (widthUnit + widthSeparate == 0)
            {
                return 0;
            }
            // The vertical pitch reuses the tick separation as the gap between rows. These checks
            // only guard the two divisions below.
            if (heightUnit + widthSeparate == 0)
            {
                return 0;
            }

            //宽度和高度可绘画的个数
            int tickWidthCount = fieldWidth / (widthUnit + widthSeparate);
            // A 200 by 100 area with width 10, height 2 and gap 1 gives 200 / 11 = 18 columns and
            // 100 / 3 = 33 rows. Leftover pixels stay blank.
            int tickHeightCount = fieldHeight / (heightUnit + widthSeparate);
            //绘画背景Ticks
            SolidBrush brushTickLow = new SolidBrush(CGTColor.colorBackTickLow);
            SolidBrush brushTickMid = new SolidBrush(CGTColor.colorBackTickMid);
            SolidBrush brushTickHight = new SolidBrush(CGTColor.colorBackTickHight);

            //横向绘画单元个数-第一层循环
            for (int w = 0; w < tickWidthCount; w++)
            {
                Rectangle drawTick = new Rectangle();
                // Both branches give X equal to the separation when w is 0. Each column therefore
                // starts one gap in and advances by width plus gap.
                if (w == 0)
                {
                    //偏置间隔矩形
                    drawTick.X = widthSeparate;
                    drawTick.Width = widthUnit;
                }
                else
                {
                    //正常间隔矩形
                    drawTick.X = w * (widthUnit + widthSeparate) + widthSeparate;
                    drawTick.Width = widthUnit;
                }
                //纵向绘画单元个数第二层循环
                for (int h = 0; h < tickHeightCount; h++)
                {
                    // Both branches give the same Y when h is 0. Rows climb from the bottom by
                    // height plus gap.
                    if (h == 0)
                    {
                        //偏置间隔矩形
                        drawTick.Y = fieldHeight - widthSeparate;
                        drawTick.Height = heightUnit;
                    }
                    else
                    {
                        //正常间隔矩形
                        drawTick.Y = fieldHeight - h * (heightUnit + widthSeparate) - widthSeparate;
                        drawTick.Height = heightUnit;
                    }
                    // drawHeight is the distance from the bottom to the tick's top edge. At height
                    // 100 with pitch 3, row 0 has Y 99 and drawHeight 1, and row 32 has Y 3 and
                    // drawHeight 97.
                    int drawHeight = fieldHeight - drawTick.Y;
                    // With thresholds 50 and 80, heights from 50 to 80 inclusive use the mid
                    // color, heights above 80 use the high color, and lower heights use the low
                    // color.
                    if ((drawHeight >= tickHeightMidPos) && (drawHeight <= tickHeightHighPos))
                    {
                        e.Graphics.FillRectangle(brushTickMid, drawTick);
                    }
                    else if (drawHeight > tickHeightHighPos)
                    {
                        e.Graphics.FillRectangle(brushTickHight, drawTick);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(brushTickLow, drawTick);
                    }
                }

            }
            brushTickLow.Dispose();
            brushTickMid.Dispose();
            brushTickHight.Dispose();

            return 0;
        }


        /// <summary>
        /// 绘画波浪控件
        /// 波浪控件算法过程如下：计算每个点数据 均值=(总点数/绘画固定x位置个数) --> 然后根据均返回的值按照当前高度着色即可
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private int DrawWave(PaintEventArgs e)
        {
            DrawBackGround_WAVE(e);

            //调用注册函数，监测是否注册
            if (_bIsRegistered == false)
            {
                return NeterErrorNo_DLL_UnRegister;
            }

            if (_iPointCount <= 0)
            {
                return 0;
            }

            //坐标轴右手系（右侧为X，下侧为y，右侧起点为（0，0））
            Rectangle drawRect = this.ClientRectangle;
            //控件宽度
            int width = drawRect.Width;
            //控件高度
            int height = drawRect.Height;
            //绘画偏离边界
            int offset = 2;
            // A 2-pixel margin on every side keeps the antialiased outline inside the control. A
            // width of 204 leaves a 200-pixel field.
            int fieldWidth = width - offset * 2;
            int fieldHeight = height - offset * 2;

            //===========DrawWave 函数控制=========================
            if (_iDrawWave_PointSpace == 0)
            {
                return 0;
            }

            //当前绘画宽度可容纳的点数，即屏幕像素宽度允许最大的点
            int pointCapacity = fieldWidth / _iDrawWave_PointSpace;
            // Adds one vertex beyond the spacing steps so both ends get a point. A 200-pixel field
            // with spacing 2 gives 101 vertices.
            pointCapacity++;
            if (pointCapacity == 0)
            {
                return 0;
            }

            //绘画过程中的实际点数
            Int32 drawPointCount = 0;
            //多点近似一个像素的步长
            float stepLength = 0;
            // When the samples outnumber the vertices they are grouped. Otherwise each sample gets
            // its own vertex.
            if (_iPointCount > pointCapacity)
            {
                drawPointCount = pointCapacity;
                stepLength = (float)_iPointCount / pointCapacity;
            }
            else
            {
                drawPointCount = _iPointCount;
                stepLength = 1.0f;
            }

            //下传点数大于绘画点数
            int dropStepCount = (int)Math.Floor(stepLength);
            // Each vertex takes the square root of the sum of squares over floor(step) consecutive
            // samples. 483 samples on 101 vertices give step 4.78 and groups of 4 covering indices
            // 0 to 403. With step 1, a vertex is the sample's absolute value.
            double[] drawDropPoints = new double[drawPointCount];
            for (int i = 0; i < drawPointCount; i++)
            {
                int startStepIndex = i * dropStepCount;
                double totalSum = 0.0;
                for (int j = 0; j < dropStepCount; j++)
                {
                    int currStepIndex = startStepIndex + j;
                    double currValue = _doublePoints[currStepIndex];
                    totalSum += (currValue * currValue);
                }
                drawDropPoints[i] = Math.Sqrt(totalSum);
            }

            for (int i = 0; i < drawPointCount; i++)
            {
                double pointValue = drawDropPoints[i];
                // The maximum only grows across paints until Clear, and the tick mode raises it
                // too. Heights are therefore relative to the largest value seen since then.
                if (pointValue > _doubleMaxValue)
                {
                    _doubleMaxValue = pointValue;
                }
            }

            double maxVaule = _doubleMaxValue;
            // Substitutes 1 when every value so far is zero, which avoids dividing by zero.
            if (maxVaule == 0.0)
            {
                maxVaule = 1.0;
            }

            //波形绘画算法
            if (drawPointCount == 0)
            {
                return 0;
            }
            // Spreads the vertices evenly over the field. The last x is set separately so the
            // outline ends at x = fieldWidth once the offset is added.
            float unitLength = (float)fieldWidth / drawPointCount;
            //计算绘画的点（上下各计算一半点，）
            Point[] positionPoints = new Point[drawPointCount * 2];
            //计算上半部分的点
            for (int i = 0; i < drawPointCount; i++)
            {
                int drawX = (int)Math.Round(i * unitLength);
                if (i == (drawPointCount - 1))
                {
                    drawX = fieldWidth - offset;
                }
                Double yValue = drawDropPoints[i];
                if (maxVaule == 0)
                {
                    return 0;
                }
                yValue /= maxVaule;
                // The upper edge uses y = (1 - v) / 2 * height, so v = 1 reaches the top margin
                // and v = 0 sits on the center line. With v 0.5 and a field of 100, y is 25.
                int drawY = (int)((1 - yValue) / 2 * fieldHeight);

                Point currPoint = new Point(drawX + offset, drawY + offset);
                positionPoints[i] = currPoint;
            }
            //计算下半部分的点
            for (int i = (drawPointCount - 1); i >= 0; i--)
            {
                // The lower edge is stored after the upper one in reverse order, at index 2n - 1 -
                // i. The array walks right along the top and back left along the bottom as one
                // closed outline.
                int indexValue = (drawPointCount * 2 - 1) - i;
                int drawX = (int)Math.Round(i * unitLength);
                if (i == (drawPointCount - 1))
                {
                    drawX = fieldWidth - offset;
                }
                Double yValue = drawDropPoints[i];
                if (maxVaule == 0)
                {
                    return 0;
                }
                yValue /= maxVaule;
                // Mirrors the upper edge as (1 + v) / 2 * height. With v 0.5 and a field of 100, y
                // is 75.
                int drawY = (int)(((1 - yValue) / 2 + yValue) * fieldHeight);

                Point currPoint = new Point(drawX + offset, drawY + offset);
                positionPoints[indexValue] = currPoint;
            }

            SolidBrush brushType1 = new SolidBrush(CGTColor.colorWave);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // FillClosedCurve joins the vertices with a cardinal spline, closes the last vertex to
            // the first, and fills the band between the two edges.
            e.Graphics.FillClosedCurve(brushType1, positionPoints);
            brushType1.Dispose();

            return 0;
        }

        private int DrawTick(PaintEventArgs e)
        {
            DrawBackGround_TICK(e);

            //调用注册函数，监测是否注册
            if (_bIsRegistered == false)
            {
                return NeterErrorNo_DLL_UnRegister;
            }

            if (_iPointCount <= 0)
            {
                return 0;
            }

            //坐标轴右手系（右侧为X，下侧为y，右侧起点为（0，0））
            Rectangle rectDraw = this.ClientRectangle;
            //控件宽度
            int width = rectDraw.Width;
            //控件高度
            int height = rectDraw.Height;
            //绘画偏离边界
            int offset = 0;
            int fieldWidth = width - offset * 2;
            int fieldHeight = height - offset * 2;
            //Tick绘画基本单元
            int widthUnit = _iTickWidth;
            int heightUnit = _iTickHeight;
            int widthSeparate = _iTickSeparate;

            //Tick高度计算
            int tickHeightMidPos = (int)Math.Round(_fMidPosition * fieldHeight, 0);
            int tickHeightHighPos = (int)Math.Round(_fHighPosition * fieldHeight, 0);

            //如果绘画单元和分割单元为0时，直接返回
            if (widthUnit + widthSeparate == 0)
            {
                return 0;
            }
            if (heightUnit + widthSeparate == 0)
            {
                return 0;
            }

            //宽度和高度可绘画的个数
            int tickWidthCount = fieldWidth / (widthUnit + widthSeparate);
            // Uses the same geometry as DrawBackGround_TICK, so the live ticks land exactly on the
            // background cells.
            int tickHeightCount = fieldHeight / (heightUnit + widthSeparate);
            //绘画背景Ticks
            SolidBrush brushTickLow = new SolidBrush(CGTColor.colorTickLow);
            SolidBrush brushTickMid = new SolidBrush(CGTColor.colorTickMid);
            SolidBrush brushTickHight = new SolidBrush(CGTColor.colorTickHight);


            //绘画过程中的实际点数
            if (tickWidthCount == 0)
            {
                // With no whole column the brushes are released and nothing is drawn. This also
                // keeps the next line from dividing by zero.
                brushTickLow.Dispose();
                brushTickMid.Dispose();
                brushTickHight.Dispose();
                return 0;
            }
            // Samples per column, by integer division: 483 over 18 gives 26, using indices 0 to
            // 467. With fewer samples than columns this is 0, so each column sums nothing and
            // stays empty.
            int pointAverage = _iPointCount / tickWidthCount;
            //绘画Ticks算法过程
            for (int i = 0; i < tickWidthCount; i++)
            {
                int indexStart = i * pointAverage;
                double valueSum = 0.0;
                for (int j = 0; j < pointAverage; j++)
                {
                    int indexValue = indexStart + j;
                    if (indexValue > _iPointCount)
                    {
                        //防止索引数据越界，数据溢出操作
                        indexValue = _iPointCount - 1;
                    }
                    double currValue = this._doublePoints[indexValue];
                    valueSum += (currValue * currValue);
                }
                // The column level is the root of the sum of squares of its samples. It can raise
                // the running maximum that the wave mode also uses.
                double pointMax = Math.Sqrt(valueSum);
                if (pointMax > _doubleMaxValue)
                {
                    _doubleMaxValue = pointMax;
                }
                double maxVaule = _doubleMaxValue;
                if (maxVaule == 0.0)
                {
                    maxVaule = 1.0;
                }
                double dropRatio = pointMax / maxVaule;
                if (dropRatio > 1.0)
                {
                    dropRatio = 1.0;
                }
                // The number of lit rows scales the ratio to the grid, so 33 rows at ratio 0.5
                // give 16.
                int tickCountCurr = (int)Math.Floor(tickHeightCount * dropRatio);
                int tickCountLast = this._iLastPositionTickPoints[i];
                // _iLastPositionTickPoints keeps a peak marker for each column between paints.
                // While the marker is above the current level, it drops one row per paint and a
                // single tick is drawn at row last - 1, which makes a falling peak.
                if (tickCountLast > tickCountCurr)
                {
                    this._iLastPositionTickPoints[i] = tickCountLast - 1;
                    //头部使用curr，修改完成后最后的地方修改为last
                    if (_iLastPositionTickPoints[i] < 0)
                    {
                        _iLastPositionTickPoints[i] = 0;
                    }
                    Rectangle drawTick = new Rectangle();
                    //正常间隔矩形
                    drawTick.X = i * (widthUnit + widthSeparate) + widthSeparate;
                    drawTick.Width = widthUnit;
                    // Uses the same Y formula as the lit rows, applied to row last - 1.
                    drawTick.Y = fieldHeight - (tickCountLast - 1) * (heightUnit + widthSeparate) - widthSeparate;
                    drawTick.Height = heightUnit;
                    int drawHeight = fieldHeight - drawTick.Y;
                    if ((drawHeight >= tickHeightMidPos) && (drawHeight <= tickHeightHighPos))
                    {
                        e.Graphics.FillRectangle(brushTickMid, drawTick);
                    }
                    else if (drawHeight > tickHeightHighPos)
                    {
                        e.Graphics.FillRectangle(brushTickHight, drawTick);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(brushTickLow, drawTick);
                    }
                }
                else if (tickCountLast == tickCountCurr)
                {
                    //不做任何处理
                }
                else
                {
                    // When the level rises, the marker is set to the top lit row, clamped to 0. It
                    // starts falling from there on later paints once the level drops.
                    this._iLastPositionTickPoints[i] = tickCountCurr - 1;
                    if (_iLastPositionTickPoints[i] < 0)
                    {
                        _iLastPositionTickPoints[i] = 0;
                    }
                }
                //横向绘画单元个数-第一层循环
                Rectangle drawRectCurr = new Rectangle();
                //正常间隔矩形
                drawRectCurr.X = i * (widthUnit + widthSeparate) + widthSeparate;
                drawRectCurr.Width = widthUnit;
                //纵向绘画单元个数第二层循环
                for (int j = 0; j < tickCountCurr; j++)
                {
                    //正常间隔矩形
                    drawRectCurr.Y = fieldHeight - j * (heightUnit + widthSeparate) - widthSeparate;
                    drawRectCurr.Height = heightUnit;
                    int drawHeight = fieldHeight - drawRectCurr.Y;
                    if ((drawHeight >= tickHeightMidPos) && (drawHeight <= tickHeightHighPos))
                    {
                        e.Graphics.FillRectangle(brushTickMid, drawRectCurr);
                    }
                    else if (drawHeight > tickHeightHighPos)
                    {
                        e.Graphics.FillRectangle(brushTickHight, drawRectCurr);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(brushTickLow, drawRectCurr);
                    }
                }
            }
            brushTickLow.Dispose();
            brushTickMid.Dispose();
            brushTickHight.Dispose();
            return 0;
        }

        public void MakeTestData()
        {
            // Fills 483 values in [0, 1) without calling Invalidate. Each sample uses a new Random
            // seeded from the first four bytes of a fresh Guid.
            _iPointCount = 483;
            for (int i = 0; i < _iPointCount; i++)
            {
                Random rdm = new Random(BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0));
                _doublePoints[i] = rdm.NextDouble();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the container when it exists, then lets the base Control do its own
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
