/*
 * Draws a 3D surface inside a WinForms OpenTK control, built from a list of records. Each record's
 * four radii become one closed horizontal ring made of four cubic Bézier quarters. The rings are
 * stacked from top to bottom along Y, filled with colored quad strips, outlined in
 * half-transparent black, and labelled with on-screen text. Render reads the shared fields
 * (_ctrlData, the flag list, the rotation, the vertical offset and zIndex) on every frame. Frames
 * are drawn from the Application.Idle loop and from OnPaint once OnLoad has set _loaded. Mouse and
 * wheel handlers only change those fields, then rebuild the projection with SetupViewport and
 * invalidate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using OpenTK;
using OpenTK.Graphics;
using System.Windows.Forms;
using FenmeTia.Algorithm;
using CSdtModel3DData = Chart3D.ModelData;
using BeziersInputDate = Chart3D.BeziersInputDate;

namespace FenmeTia.sdtWave
{
    /// <summary>
    /// Render reads the data object given to the constructor on every frame, so changes to its
    /// records show on the next frame without any extra call.
    /// </summary>
    public class SDTModel3D: GLControl
    {
        public float FontSize { get; set; }
        public System.Drawing.Color LineColor { get; set; }
        public System.Drawing.Color TitleColor { get; set; }
        /// <summary>
        /// Half-extents of the outline box, which spans -XRange..XRange and likewise for Y and Z.
        /// Radii are scaled so that a radius equal to calMaxRadius() lands at XRange on the X axis
        /// or at ZRange on the Z axis.
        /// </summary>
        public float XRange { get; set; }
        public float YRange { get; set; }
        public float ZRange { get; set; }
        /// <summary>
        /// Holds one flag per data record, indexed in parallel with _ctrlData.data: 1 red, -1
        /// white, 2 black plus a depth label, anything else the background fill. It must hold at
        /// least as many entries as there are records when Render runs, or the indexing throws.
        /// </summary>
        public List<int> ListDepthCollect
        {
            get { return _listDepthJugdeDate; }
            set { _listDepthJugdeDate = value; }
        }

        /// <summary>
        /// When ViewHeigth is 0, SetupViewport uses the control's own Width and Height; otherwise
        /// it uses ViewWidth and ViewHeigth together.
        /// </summary>
        public int ViewWidth { get; set; }
        public int ViewHeigth { get; set; }
        private const float PI = 3.1415925f;
        /// <summary>
        /// These are rotation angles in degrees, passed to GL.Rotate. Mouse dragging changes
        /// _rotationy in steps of 6 with no wrap, which GL.Rotate accepts.
        /// </summary>
        private float _rotationx;
        private float _rotationy;
        /// <summary>
        /// Vertical model shift, clamped to -8..8 by on_MouseMove.
        /// </summary>
        private float _offsetYDis;//纵坐标y方向
        /// <summary>
        /// Set in OnLoad; OnResize and OnPaint skip GL work until then.
        /// </summary>
        private bool _loaded = false;
        /// <summary>
        /// This is the camera distance on +Z used by LookAt. It starts at 11 and the wheel keeps it
        /// within 1..50, well inside the far plane of 100.
        /// </summary>
        private float zIndex = 11f;
        /// <summary>
        /// Label textures cached by their text. Nothing here removes entries, so each distinct
        /// string keeps its bitmap and GL texture for the control's lifetime.
        /// </summary>
        private Dictionary<string, Txture> fts = new Dictionary<string, Txture>();
        private CSdtModel3DData _ctrlData;
        private List<int> _listDepthJugdeDate = new List<int>();
        /// <summary>
        /// Drag state. oldX/oldY are set only on mouse down, so every move is measured against the
        /// press point, not against the previous move.
        /// </summary>
        private bool msDown = false;
        private int oldX = 0;
        private int oldY = 0;
        /// <summary>
        /// Defaults give a box 2 wide, 10 tall and 2 deep, since YRange is 5.
        /// </summary>
        public SDTModel3D(CSdtModel3DData data)
        {
            InitializeComponent();
            _ctrlData = data;

            BackColor = System.Drawing.Color.Gray;
            LineColor = System.Drawing.Color.Black;
            TitleColor = System.Drawing.Color.Black;
            XRange = 1f;
            YRange = 5f;
            ZRange = 1f;
            _rotationx = 0;
            _rotationy = 0;
            _offsetYDis = 0;
            FontSize = 12;
        }

        /// <summary>
        /// _loaded is set before SetupViewport so that later resize and paint events can use GL.
        /// Idle and mouse handlers are attached here, once per load; Dispose removes the Idle
        /// handler.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _loaded = true;

            SetupViewport();

            Application.Idle += new EventHandler(Application_Idle);

            MouseDown += new MouseEventHandler(on_MouseDown);
            MouseLeave += new EventHandler(on_MouseLeave);
            MouseMove += new MouseEventHandler(on_MouseMove);
            MouseUp += new MouseEventHandler(on_MouseUp);
            MouseWheel += new MouseEventHandler(on_MouseWheel);
        }

        /// <summary>
        /// Public hook to re-apply the projection after ViewWidth/ViewHeigth or the size change,
        /// then repaint.
        /// </summary>
        public void updateView()
        {
            SetupViewport();
            Invalidate();
        }
        /// <summary>
        /// Renders repeatedly while the message queue is empty, which gives continuous redraw; each
        /// Render ends by swapping buffers.
        /// </summary>
        public virtual void Application_Idle(object sender, EventArgs e)
        {
            while (IsIdle)
            {
                Render();
            }
        }
        /// <summary>
        /// The projection aspect ratio depends on the size, so the viewport is rebuilt before the
        /// repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (!_loaded)
                return;

            SetupViewport();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!_loaded)
                return;

            Render();
        }

        #region private
        /// <summary>
        /// The camera (LookAt from (0,0,zIndex) toward the origin, Y up) is multiplied into the
        /// projection matrix. That lets Render reset the modelview to identity each frame without
        /// losing the camera. Example: w=800, h=600 gives aspect 1.333 with a 60° vertical field of
        /// view.
        /// </summary>
        private void SetupViewport(float ydis = 0)
        {
            int w = ViewHeigth == 0 ? Width : ViewWidth;
            int h = ViewHeigth == 0 ? Height : ViewHeigth;
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Viewport(0, 0, w, h);
            Glu.Perspective(60, (double)((float)w / h), 0.01, 100);
            Glu.LookAt(0, 0, zIndex, 0, 0, 0, 0, 1, 0);
        }

        /// <summary>
        /// Per frame: clear, reset the modelview, apply rotation then offset, draw the box, build
        /// one 160-point ring per record, fill bands between rings, outline cells, label one fault
        /// depth and the four axes, then swap buffers.
        /// </summary>
        private void Render()
        {
            GL.ClearColor(BackColor);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();

            GL.Rotate(_rotationx, 1, 0, 0);
            GL.Rotate(_rotationy, 0, 1, 0);

            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Disable(EnableCap.Texture2D);
            GL.AlphaFunc(AlphaFunction.Equal, 1);
            GL.Enable(EnableCap.LineSmooth);
            GL.Hint(HintTarget.LineSmoothHint, HintMode.Nicest);

            //----------------------------------------------绘制辅助外框---------------------------

            GL.LineWidth(1.0f);
            // Issued after the rotations, so the shift runs along the model's own Y axis and the
            // labels projected later move with it.
            GL.Translate(0, _offsetYDis, 0);

            //绘制直角坐标系.底部
            GL.Color3(LineColor);
            // The bottom, top, x=-XRange and x=+XRange loops together cover all 12 box edges; the
            // vertical edges are drawn twice.
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(-XRange, -YRange, -ZRange);
            GL.Vertex3(-XRange, -YRange, ZRange);
            GL.Vertex3(XRange, -YRange, ZRange);
            GL.Vertex3(XRange, -YRange, -ZRange);
            GL.End();

            //绘制直角坐标系.顶部
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(-XRange, YRange, -ZRange);
            GL.Vertex3(-XRange, YRange, ZRange);
            GL.Vertex3(XRange, YRange, ZRange);
            GL.Vertex3(XRange, YRange, -ZRange);
            GL.End();

            //前
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(-XRange, -YRange, -ZRange);
            GL.Vertex3(-XRange, -YRange, ZRange);
            GL.Vertex3(-XRange, YRange, ZRange);
            GL.Vertex3(-XRange, YRange, -ZRange);
            GL.End();

            //后
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(XRange, -YRange, -ZRange);
            GL.Vertex3(XRange, -YRange, ZRange);
            GL.Vertex3(XRange, YRange, ZRange);
            GL.Vertex3(XRange, YRange, -ZRange);
            GL.End();


            //----------------------------------------------绘制数据贝塞尔折线--------------------------



            // 绘制贝塞尔曲线
            var maxValue = _ctrlData.calMaxRadius()*2f;


            //数据缓存队列
            List<Vector3[]> result = new List<Vector3[]>();
            int Pcount = _ctrlData.data.Count;
            // The copy loop below reads Ccount+1 = 40 points from each quarter curve, so
            // GetBezierList must return at least that many.
            int Ccount = 39;


            // Record n becomes a ring at y = YRange − 2·YRange·n/Pcount. Example: YRange 5 and
            // Pcount 10 give 5, 4, … down to −4 for n=9, so the last ring sits one step above the
            // box bottom.
            for (int n = 0; n < Pcount; n++)
            {
                //贝塞尔曲线1
                BeziersInputDate input = new BeziersInputDate();
                // The four quarters run from -Z to +X to +Z to -X and back to -Z. The reach is
                // xRange toward -Z, yRange toward +X, x1Range toward +Z and y1Range toward -X.
                // Each control point is an endpoint with one coordinate scaled by SDTConstant.C,
                // which sets how far the curve bulges from the axes.
                input.startPoint.X = 0;
                input.startPoint.Y = YRange - 2 * YRange * n / Pcount;
                input.startPoint.Z = -_ctrlData.data[n].xRange / maxValue * (2 * ZRange);

                input.controlPoint1.X = _ctrlData.data[n].yRange / maxValue * (2 * XRange) * SDTConstant.C;
                input.controlPoint1.Y = YRange - 2 * YRange * n / Pcount;
                input.controlPoint1.Z = -_ctrlData.data[n].xRange / maxValue * (2 * ZRange);

                input.controlPoint2.X = _ctrlData.data[n].yRange / maxValue * (2 * XRange);
                input.controlPoint2.Y = YRange - 2 * YRange * n / Pcount;
                input.controlPoint2.Z = -_ctrlData.data[n].xRange / maxValue * (2 * ZRange) * SDTConstant.C;

                input.endPoint.X = _ctrlData.data[n].yRange / maxValue * (2 * XRange);
                input.endPoint.Y = YRange - 2 * YRange * n / Pcount;
                input.endPoint.Z = 0;

                Vector3[] datas1 = CSDTAlgorithm.GetBezierList(input.startPoint, input.controlPoint1, input.controlPoint2, input.endPoint, Ccount);


                //贝塞尔曲线2
                BeziersInputDate input2 = new BeziersInputDate();

                // This quarter starts exactly where quarter 1 ends, as the later quarters do at
                // each joint, so every ring is one continuous closed curve.
                input2.startPoint.X = _ctrlData.data[n].yRange / maxValue * (2 * XRange);
                input2.startPoint.Y = YRange - 2 * YRange * n / Pcount;
                input2.startPoint.Z = 0;

                input2.controlPoint1.X = _ctrlData.data[n].yRange / maxValue * (2 * XRange);
                input2.controlPoint1.Y = YRange - 2 * YRange * n / Pcount;
                input2.controlPoint1.Z = _ctrlData.data[n].x1Range / maxValue * (2 * ZRange) * SDTConstant.C;

                input2.controlPoint2.X = _ctrlData.data[n].yRange / maxValue * (2 * XRange) * SDTConstant.C;
                input2.controlPoint2.Y = YRange - 2 * YRange * n / Pcount;
                input2.controlPoint2.Z = _ctrlData.data[n].x1Range / maxValue * (2 * ZRange);

                input2.endPoint.X = 0;
                input2.endPoint.Y = YRange - 2 * YRange * n / Pcount;
                input2.endPoint.Z = _ctrlData.data[n].x1Range / maxValue * (2 * ZRange);

                Vector3[] datas2 = CSDTAlgorithm.GetBezierList(input2.startPoint, input2.controlPoint1, input2.controlPoint2, input2.endPoint, Ccount);



                //贝塞尔曲线3

                BeziersInputDate input3 = new BeziersInputDate();
                input3.startPoint.X = 0;
                input3.startPoint.Y = YRange - 2 * YRange * n / Pcount;
                input3.startPoint.Z = _ctrlData.data[n].x1Range / maxValue * (2 * ZRange);

                input3.controlPoint1.X = -_ctrlData.data[n].y1Range / maxValue * (2 * XRange) * SDTConstant.C;
                input3.controlPoint1.Y = YRange - 2 * YRange * n / Pcount;
                input3.controlPoint1.Z = _ctrlData.data[n].x1Range / maxValue * (2 * ZRange);

                input3.controlPoint2.X = -_ctrlData.data[n].y1Range / maxValue * (2 * XRange);
                input3.controlPoint2.Y = YRange - 2 * YRange * n / Pcount;
                input3.controlPoint2.Z = _ctrlData.data[n].x1Range / maxValue * (2 * ZRange) * SDTConstant.C;

                input3.endPoint.X = -_ctrlData.data[n].y1Range / maxValue * (2 * XRange);
                input3.endPoint.Y = YRange - 2 * YRange * n / Pcount;
                input3.endPoint.Z = 0;

                Vector3[] datas3 = CSDTAlgorithm.GetBezierList(input3.startPoint, input3.controlPoint1, input3.controlPoint2, input3.endPoint, Ccount);


                //贝塞尔曲线4

                BeziersInputDate input4 = new BeziersInputDate();
                input4.startPoint.X = -_ctrlData.data[n].y1Range / maxValue * (2 * XRange);
                input4.startPoint.Y = YRange - 2 * YRange * n / Pcount;
                input4.startPoint.Z = 0;

                input4.controlPoint1.X = -_ctrlData.data[n].y1Range / maxValue * (2 * XRange);
                input4.controlPoint1.Y = YRange - 2 * YRange * n / Pcount;
                input4.controlPoint1.Z = -_ctrlData.data[n].xRange / maxValue * (2 * ZRange) * SDTConstant.C;

                input4.controlPoint2.X = -_ctrlData.data[n].y1Range / maxValue * (2 * XRange) * SDTConstant.C;
                input4.controlPoint2.Y = YRange - 2 * YRange * n / Pcount;
                input4.controlPoint2.Z = -_ctrlData.data[n].xRange / maxValue * (2 * ZRange);

                // Quarter 4 ends at quarter 1's start point, so the ring closes without wrapping
                // an index.
                input4.endPoint.X = 0;
                input4.endPoint.Y = YRange - 2 * YRange * n / Pcount;
                input4.endPoint.Z = -_ctrlData.data[n].xRange / maxValue * (2 * ZRange);

                Vector3[] datas4 = CSDTAlgorithm.GetBezierList(input4.startPoint, input4.controlPoint1, input4.controlPoint2, input4.endPoint, Ccount);

                // The four quarters are joined into 160 points, with quarter k at indices
                // 40k..40k+39 and n1 % 40 the index within it. Example: n1=85 falls in 80..119, so
                // it takes datas3[5]. Joint points appear twice, which gives zero-length steps.
                Vector3[] all = new Vector3[(Ccount + 1) * 4];
                for (int n1 = 0; n1 < (Ccount + 1) * 4; n1++)
                {
                    if (n1 < Ccount + 1)
                    {
                        all[n1] = datas1[n1];
                    }
                    else if (n1 < (Ccount + 1) * 2)
                    {
                        all[n1] = datas2[n1 % (Ccount + 1)];
                    }
                    else if (n1 < (Ccount + 1) * 3)
                    {
                        all[n1] = datas3[n1 % (Ccount + 1)];
                    }
                    else if (n1 < (Ccount + 1) * 4)
                    {
                        all[n1] = datas4[n1 % (Ccount + 1)];
                    }

                }

                result.Add(all);
            }

            // Maps each index to the same array as result, so dicTemp[j] is result[j].
            Dictionary<int, Vector3[]> dicTemp = new Dictionary<int, Vector3[]>();
            for (int i = 0; i < result.Count; i++)
            {
                dicTemp.Add(i, result[i]);
            }

            // For each ring segment i (0..158), one quad strip runs across all rings and pairs
            // point i with point i+1 on every ring, filling the band between neighbouring rings.
            // Each ring's vertices take its flag color. With fewer than two rings a strip has too
            // few vertices to draw anything.
            for (int i = 0; i < (Ccount + 1) * 4 - 1; i++)
            {
                GL.Begin(BeginMode.QuadStrip);
                for (int j = 0; j < result.Count; j++)
                {
                    Vector3[] datas4 = dicTemp[j];
                    if (_listDepthJugdeDate[j] == 1) //现实孔洞折线 红色
                    {
                        GL.Color4(1F, 0, 0, 1f);
                    }
                    else if (_listDepthJugdeDate[j] == -1)//实现孤立折线 白色
                    {
                        GL.Color4(1f, 1f, 1f, 1f);
                    }
                    else if (_listDepthJugdeDate[j] == 2)//断层值
                    {
                        GL.Color4(0, 0, 0, 1f);
                    }
                    else//背景色
                    {
                        GL.Color4(0.6784314f, 0.8352941f, 0.9019608f, 1);
                    }
                    Vector3 v;

                    v = datas4[i];
                    // Moving the fill 0.1% toward the origin, Y included (5 becomes 4.995), keeps
                    // it just inside the outlines drawn next. Without it the lines would share
                    // depth with the fill and could be hidden under depth testing.
                    v.X = v.X * 0.999f;
                    v.Y = v.Y * 0.999f;
                    v.Z = v.Z * 0.999f;
                    GL.Vertex3(v);

                    v = datas4[i + 1];
                    v.X = v.X * 0.999f;
                    v.Y = v.Y * 0.999f;
                    v.Z = v.Z * 0.999f;
                    GL.Vertex3(v);
                }
                GL.End();



            }

            //绘制面

            for (int i = 0; i < (Ccount + 1) * 4 - 1; i++)
            {
                // For each cell between rings j and j+1, draws three sides with a line strip:
                // down, across and back up. The top edge comes from the neighbouring cell. The
                // lines are black at half alpha under the blend set earlier.
                for (int j = 0; j < result.Count - 1; j++)
                {

                    Vector3[] datas4 = dicTemp[j];

                    Vector3[] datas5 = dicTemp[j + 1];

                    GL.Begin(BeginMode.LineStrip);
                    GL.Color4(0, 0, 0, 0.5f);

                    GL.Vertex3(datas4[i]);
                    GL.Vertex3(datas5[i]);
                    GL.Vertex3(datas5[i + 1]);
                    GL.Vertex3(datas4[i + 1]);
                    GL.End();



                }

            }



            //上绘制字符串

            for (int i = 0; i < result.Count; i++)//显示断层深度
            {
                if (_listDepthJugdeDate[i] == 2)
                {

                    Vector3 a = new Vector3(_ctrlData.data[i].yRange / maxValue * (2 * XRange), (float)(YRange - 2 * YRange * i / result.Count), 0);
                    Vector3 b = new Vector3(_ctrlData.data[i].yRange / maxValue * (2 * XRange) + 1.4f, (float)(YRange - 2 * YRange * i / result.Count), 0);
                    Vector3 c = new Vector3(_ctrlData.data[i].yRange / maxValue * (2 * XRange) + 1.8f, (float)(YRange - 2 * YRange * i / result.Count) + 0.5f, 0);

                    GL.Begin(BeginMode.LineStrip);
                    GL.Color4(0, 0, 0, 1f);

                    GL.Vertex3(a);
                    GL.Vertex3(b);
                    GL.Vertex3(c);
                    GL.End();
                    // The current modelview still holds this frame's rotation and offset, so the
                    // label follows the model.
                    var result2 = CoordinateTransform(c);
                    var t2 = (string.Format("{0}m", _ctrlData.data[i].depth));
                    DrawText(t2, result2.X, result2.Y);
                    break;
                }
            }






            // Axis label anchors on the box's bottom plane, 1.5 times the half-extent out along
            // each axis. X marks the xRange side (-Z), X' the x1Range side, Y the yRange side (+X)
            // and Y' the y1Range side.
            Vector3 left = new Vector3(0, -YRange, -1.5f * ZRange);
            Vector3 right = new Vector3(0, -YRange, 1.5F * ZRange);
            Vector3 front = new Vector3(1.5f * XRange, -YRange, 0);
            Vector3 back = new Vector3(-1.5f * XRange, -YRange, 0);



            var result3 = CoordinateTransform(left);
            var result4 = CoordinateTransform(front);
            var result5 = CoordinateTransform(right);
            var result6 = CoordinateTransform(back);

            // The −10 here and the +20 added in DrawText place each label 10 pixels above its
            // projected point.
            DrawText("X", result3.X, result3.Y - 10);
            DrawText("X'", result5.X, result5.Y - 10);
            DrawText("Y", result4.X, result4.Y - 10);
            DrawText("Y'", result6.X, result6.Y - 10);

            SwapBuffers();
        }


        /// <summary>
        /// 将世界坐标系转换为窗口坐标
        /// </summary>
        /// <param name="worldPos"></param>
        /// <returns></returns>
        private Vector2 CoordinateTransform(Vector3 worldPos)
        {
            // Get current matrices
            float[] tmp = new float[16];
            // GL's column-major array read row by row gives OpenTK's row-vector layout. The vector
            // times modelview times projection is therefore the clip-space position, which the
            // divide by W turns into −1..1 device coordinates.
            GL.GetFloat(GetPName.ProjectionMatrix, tmp);
            Matrix4 projectionMatrix = new Matrix4(
               tmp[0], tmp[1], tmp[2], tmp[3],
               tmp[4], tmp[5], tmp[6], tmp[7],
               tmp[8], tmp[9], tmp[10], tmp[11],
               tmp[12], tmp[13], tmp[14], tmp[15]);
            GL.GetFloat(GetPName.ModelviewMatrix, tmp);
            Matrix4 modelviewMatrix = new Matrix4(
                tmp[0], tmp[1], tmp[2], tmp[3],
               tmp[4], tmp[5], tmp[6], tmp[7],
               tmp[8], tmp[9], tmp[10], tmp[11],
               tmp[12], tmp[13], tmp[14], tmp[15]);

            var sP = Vector4.Transform(new Vector4(worldPos, 1.0f), modelviewMatrix * projectionMatrix);
            var screenPos = new Vector3(sP.X / sP.W, sP.Y / sP.W, sP.Z / sP.W);
            // Maps device coordinates to pixels with the origin at bottom-left. Example: (0,0)
            // gives (Width/2, Height/2).
            Vector2 screenPos2 = new Vector2((screenPos.X + 1) * 0.5f * Width, (screenPos.Y + 1) * 0.5f * Height);

            return screenPos2;
        }

        private void DrawText(string text, float xPos, float yPos)
        {
            // A new font and drawing object are built on every call, and that happens every frame
            // for each label, so both are released at the end.
            var font = new QuickFont.QFont("宋体", 10f,
             new QuickFont.Configuration.QFontBuilderConfiguration(true, false), System.Drawing.FontStyle.Regular);
            //-----------------text drawing:
            // Draw fonts in orthographic projection, *after* drawing 3D elements:

            var fp = new QuickFont.QFontDrawing(true); // true for high quality rendering

            //so we can just specify coords using normal pixel coords with 0 at top-left
            Matrix4 offCenterMatrix = Matrix4.CreateOrthographicOffCenter(0, Width, 0, Height, 0.01f, 100.0f);
            // The off-center ortho has 0 at the bottom, which matches CoordinateTransform's
            // output, so projected points need no Y flip.
            fp.ProjectionMatrix = offCenterMatrix;

            var options = new QuickFont.QFontRenderOptions()
            {
                Colour = System.Drawing.Color.Black,
                DropShadowActive = false
            };


            QuickFont.QFontDrawing.RefreshViewport();

            fp.DrawingPimitiveses.Clear();//CALL THIS TO REMOVE DRAWING OPTIONS FROM PREVIOUS DRAW CALL!

            // Text is centred horizontally on xPos and raised 20 pixels above yPos.
            fp.Print(font, text,
                 new Vector3(xPos, yPos + 20, 0),
                 QuickFont.QFontAlignment.Centre,
                 options);

            //Draw collected 'printing' orders (Vertex Array Object of mesh that represents text):
            fp.RefreshBuffers();
            fp.Draw();

            fp.DisableShader(); //Disable shader to reset state, else pixelated textures (???)
            fp.Dispose();
            font.Dispose();

        }



        #endregion
        #region 事件函数
        /// <summary>
        /// 键盘按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space only rebuilds the projection and repaints; rotation, offset and zIndex are
            // kept.
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space)
            {
                SetupViewport();
                Invalidate();
            }
        }
        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel down moves the camera away and wheel up moves it closer, one unit per event,
            // clamped to 1..50. Example: 11 becomes 12 on wheel down. A zero delta leaves zIndex
            // unchanged but still rebuilds.
            if (e.Delta < 0) //wheel down
            {
                zIndex++;
                if (zIndex > 50f)
                    zIndex = 50f;
            }
            else if (e.Delta > 0) //wheel up
            {
                zIndex--;
                if (zIndex < 1f)
                    zIndex = 1f;
            }

            SetupViewport();
            Invalidate();
        }
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press point that every later move is compared with.
            msDown = true;
            this.oldX = e.X;
            this.oldY = e.Y;
            Cursor = Cursors.Hand;
        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_MouseMove(object sender, MouseEventArgs e)
        {
            if (!msDown)
                return;

            // Offsets are measured from the press point. Example: press at y=100 and move to y=125
            // gives dy=25, so every move event while still past 20 pixels shifts the model down
            // another 0.1 until it reaches −8.
            int dx = e.X - this.oldX;
            int dy = e.Y - this.oldY;

            if (dy > 20)
            {
                _offsetYDis -= 0.1f;
                if (_offsetYDis <-8)
                {
                    _offsetYDis = -8;
                }
            }
            else if (dy < -20)
            {
                _offsetYDis += 0.1f;
                if (_offsetYDis>8)
                {
                    _offsetYDis = 8;
                }
                
            }

            // Beyond 5 pixels either way, each move event turns the model 6 degrees about Y.
            if (dx > 5)
                _rotationy += 6;
            else if (dx < -5)
                _rotationy -= 6;

            SetupViewport();
            Invalidate();
        }
        /// <summary>
        /// 鼠标放开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_MouseUp(object sender, MouseEventArgs e)
        {
            msDown = false;
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void on_MouseLeave(object sender, EventArgs e)
        {
            // Ends the drag when the pointer leaves, so moves after re-entry do nothing until the
            // next press.
            msDown = false;
        }
        #endregion
        #region 网格
        /// <summary>
        /// Draws a textured rectangle whose top-left corner is at (x,y,z), sized at 0.05 world
        /// units per bitmap pixel. Example: a 36×18 bitmap covers 1.8 × 0.9 units.
        /// </summary>
        private void drawText(double x, double y, double z, string s)
        {
            Txture f = getTexture(s);
            GL.BindTexture(TextureTarget.Texture2D, f.txtureid);

            double scale = 0.05;
            float width = (float)(f.bmp.Width * scale);
            float height = (float)(f.bmp.Height * scale);
            GL.Begin(BeginMode.Polygon);
            GL.TexCoord2(0, 0);
            GL.Vertex3(x, y, z);
            GL.TexCoord2(1, 0);
            GL.Vertex3(x + width, y, z);
            GL.TexCoord2(1, 1);
            GL.Vertex3(x + width, y - height, z);
            GL.TexCoord2(0, 1);
            GL.Vertex3(x, y - height, z);
            GL.End();
        }

        private Txture getTexture(string s)
        {
            // Each text is rasterised and uploaded once; later calls reuse the stored texture id.
            if (fts.ContainsKey(s))
            {
                return fts[s];
            }
            else
            {
                Txture f = new Txture(s, FontSize, TitleColor);
                f.txtureid = LoadTexture(f.bmp);
                fts.Add(s, f);
                return f;
            }

        }

        /// <summary>
        /// The bitmap is locked as 32-bit ARGB, whose bytes sit in memory as B,G,R,A. It is
        /// uploaded as BGRA so the channels keep their order. This also leaves Texture2D enabled
        /// and the new texture bound.
        /// </summary>
        private int LoadTexture(System.Drawing.Bitmap bmp)
        {
            GL.Enable(EnableCap.Texture2D);
            int textureID;
            GL.GenTextures(1, out textureID);
            GL.BindTexture(TextureTarget.Texture2D, textureID);
            var data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
              System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
              OpenTK.Graphics.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
            bmp.UnlockBits(data);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, 9729);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, 9729);
            return textureID;
        }


        #endregion
        #region 自动生成
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The static Idle event would otherwise keep rendering this control after it is gone.
            Application.Idle -= Application_Idle;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SDTModel3D
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SDTModel3D";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
    #region helper
    class Txture
    {
        public System.Drawing.Bitmap bmp { get; set; }
        public int txtureid { get; set; }
        public Txture(string s, float fontsize, System.Drawing.Color color)
        {
            System.Drawing.Font font = new System.Drawing.Font("宋体", fontsize);
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
            // The bitmap is sized from the text length and font size. Example: "10m" at size 12
            // gives 36×18 pixels, filled GreenYellow before the text is drawn at its top-left.
            bmp = new System.Drawing.Bitmap((int)(s.Length * fontsize), (int)(fontsize * 1.5));
            System.Drawing.Graphics grf = System.Drawing.Graphics.FromImage(bmp);
            grf.Clear(System.Drawing.Color.GreenYellow);
            grf.DrawString(s, font, brush, 0, 0);
            grf.Dispose();
        }


    }

    #endregion

}
