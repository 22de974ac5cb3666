/*
 * Draws a 3D model of measured rings stacked by depth in an OpenTK control, together with a wire
 * frame box, a depth scale and axis labels, and lets the user turn, shift and zoom it with the
 * mouse. OnLoad creates the font objects, hooks the mouse handlers and starts a render loop on
 * Application.Idle. Render clears the frame, sets the rotated modelview, and draws in this order:
 * box, depth ticks, either the hole or the groove model (chosen by testType), one depth callout,
 * and axis letters. Each text label is placed by projecting a model point to pixels with
 * CoordinateTransform and printing it through QuickFont in a pixel-space projection. The mouse
 * handlers only change zIndex, _rotationy and _offsetYDis; SetupViewport and Render read them
 * again on the next frame.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using QuickFont;
using Chart3D;
using QuickFont.Configuration;
// OpenTK 1.1's compatibility GL takes the client-state capability as an EnableCap.
using ArrayCap = OpenTK.Graphics.EnableCap;

namespace SoltaBex.sdtForm
{
    public class SDTModel3D : GLControl
    {
        private const float PI = 3.1415925f;
        /// <summary>
        /// Set in OnLoad; until then OnResize and OnPaint return early, so no GL call runs before
        /// the control has loaded.
        /// </summary>
        private bool _loaded = false;

        public float FontSize { get; set; }

        public Color LineColor { get; set; }

        public Color TitleColor { get; set; }

        /// <summary>
        /// Half extents of the frame box in model units: the box spans -XRange..XRange,
        /// -YRange..YRange and -ZRange..ZRange, and the model is scaled to these same values.
        /// </summary>
        public float XRange { get; set; }

        public float YRange { get; set; }

        public float ZRange { get; set; }

        /// <summary>
        /// Textures keyed by their text, filled on first use by getTexture and reused afterwards.
        /// </summary>
        private Dictionary<string, Txture> fts = new Dictionary<string, Txture>();

        /// <summary>
        /// Distance of the eye from the origin along +Z. The wheel handler raises it to zoom out
        /// and lowers it to zoom in.
        /// </summary>
        private float zIndex = 11.0f;

        /// <summary>
        /// Rotation angles in degrees that Render applies every frame; mouse drags change only
        /// _rotationy.
        /// </summary>
        private float _rotationx;

        private float _rotationy;

        /// <summary>
        /// Vertical shift of the model in model units, clamped to -8..8 by the drag handler. Ticks
        /// and labels are drawn without the modelview translation, so Render adds this value to
        /// them by hand.
        /// </summary>
        private float _offsetYDis;

        /// <summary>
        /// One code per sample of _ctrlData.data, read by index. 1 colours the ring red, -1 white,
        /// 2 black and also gives the depth callout, and any other value light blue. The list must
        /// hold at least as many entries as there are samples.
        /// </summary>
        private List<int> _listDepthJugdeDate = new List<int>();

        /// <summary>
        /// Exposes the same list; the setter replaces the reference, so later changes to the
        /// assigned list show up on the next frame.
        /// </summary>
        public List<int> ListDepthCollect {
            get { return _listDepthJugdeDate; }
            set { _listDepthJugdeDate = value; }
        }

        /// <summary>
        /// Viewport size used by SetupViewport only when ViewHeigth is not zero; otherwise the
        /// control's own size is used.
        /// </summary>
        public int ViewWidth {
            get; set;
        }
        
        public int ViewHeigth {
            get; set;
        }

        /// <summary>
        /// Font, drawer and options for the on-screen labels; all are created in OnLoad and used by
        /// DrawText.
        /// </summary>
        private QFont _qfont;
        private QFontDrawing _qdraw;
        private QFontRenderOptions _textOpts;
        /// <summary>
        /// Pixel-space projection built in OnResize and handed to QuickFont on every DrawText call.
        /// </summary>
        private Matrix4 _projectionMatrix;

        /// <summary>
        /// The measured samples. Render and both model methods call data.Last(), so the list must
        /// not be empty.
        /// </summary>
        private ModelData _ctrlData;

        /// <summary>
        /// True between MouseDown and MouseUp or MouseLeave; while it is false, mouse moves do
        /// nothing.
        /// </summary>
        private bool msDown = false;

        /// <summary>
        /// Last mouse position. on_MouseMove uses only the sign of the change since the previous
        /// event, not its size.
        /// </summary>
        private int oldX = 0;

        private int oldY = 0;
        private System.ComponentModel.IContainer components = null;

        //构造函数
        public SDTModel3D(ModelData data)
        {
            // The defaults below make the frame box 2 × 10 × 2 model units, with the eye at zIndex
            // 11 on the Z axis.
            InitializeComponent();
            _ctrlData = data;
            this.BackColor = Color.Gray;
            LineColor = Color.Black;
            TitleColor = Color.Black;
            XRange = 1;
            YRange = 5;
            ZRange = 1;
            _rotationx = 0.0f;
            _rotationy = 0.0f;
            _offsetYDis = 0;
            FontSize = 12;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _loaded = true;
            SetupViewport();
            // The font path is relative, so it is resolved against the process's current
            // directory.
            _qfont = new QFont("Fonts/HappySans.ttf", 10, new QFontBuilderConfiguration(true, false), FontStyle.Regular);
            _qdraw = new QFontDrawing(true);
            _textOpts = new QFontRenderOptions() {Colour = Color.Black,DropShadowActive = false};
            Console.WriteLine("Width={0},Height={1}", Width, Height);

            // From here on the control redraws continuously whenever the message queue is empty,
            // not only when it is invalidated.
            Application.Idle += Application_Idle;

            MouseDown += on_MouseDown;
            MouseLeave += on_MouseLeave;
            MouseMove += on_MouseMove;
            MouseUp += on_MouseUp;
            MouseWheel += on_MouseWheel;
            // The control got its size before it loaded, so the text projection is set here.
            OnResize(EventArgs.Empty);
        }

        /// <summary>
        /// Public way to rebuild the projection and repaint after outside changes, such as new
        /// data, ranges or view size.
        /// </summary>
        public void updateView()
        {
            SetupViewport();
            Invalidate();
        }
        
        public virtual void Application_Idle(object sender, EventArgs e)
        {
            // IsIdle is false once a window message is waiting, so this loop draws frames back to
            // back and returns to let the message be handled.
            while (IsIdle)
            {
                Render();
            }
        }
        
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Resizes that happen before OnLoad are skipped; OnLoad calls OnResize itself once the
            // GL context and fonts exist.
            if (!_loaded)
                return;

            SetupViewport();
            // Pixel-space orthographic matrix with a bottom-left origin, matching the pixel
            // coordinates from CoordinateTransform that are passed to DrawText.
            _projectionMatrix = Matrix4.CreateOrthographicOffCenter(0, Width, 0, Height, -1, 1);
            Invalidate();
        }
        //绘制事件
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!_loaded) // Play nice
                return;
            Render();
        }

        //窗口视图
        private void SetupViewport(float ydis = 0.0f)
        {
            // Both values depend on ViewHeigth: when it is zero, the control's Width and Height
            // are used, otherwise ViewWidth and ViewHeigth. CoordinateTransform always maps to
            // Width and Height, so labels match the viewport only when the two sizes agree.
            int w = ViewHeigth == 0 ? Width : ViewWidth;
            int h = ViewHeigth == 0 ? Height : ViewHeigth;
            // The projection is rebuilt from scratch on every call, so zIndex changes take effect
            // without any state carrying over.
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Viewport(0, 0, w, h);
            // The eye position is placed in the projection matrix, so the modelview rotations spin
            // the model about the origin. zIndex is clamped to 1..50, which keeps the eye well
            // inside the far plane at 100.
            // OpenTK 1.1's compatibility Glu leaves the matrix as it is under Mono, so the same
            // perspective and eye are built with OpenTK's matrices.
            Matrix4 eyeView = Matrix4.LookAt(0, 0, zIndex, 0, 0, 0, 0, 1, 0) * Matrix4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(60), (float)w / h, 0.01f, 100);
            GL.MultMatrix(ref eyeView);
        }

        private void Render()
        {
            GL.ClearColor(this.BackColor);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.MatrixMode(MatrixMode.Modelview);
            // Resetting the modelview each frame keeps rotations from building up from one frame
            // to the next.
            GL.LoadIdentity();
            //*******设置视野位置
            GL.Rotate(_rotationx, 1.0f, 0, 0);
            GL.Rotate(_rotationy, 0, 1.0f, 0);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            //设置消除走样，增加光滑效果
            GL.Disable(EnableCap.Texture2D);
            GL.AlphaFunc(AlphaFunction.Equal, 1);
            GL.Enable(EnableCap.LineSmooth);
            GL.Hint(HintTarget.LineSmoothHint, HintMode.Nicest);
            GL.LineWidth(1);

            // Applied after the rotations, so the model moves along its own Y axis before being
            // rotated.
            GL.Translate(0, _offsetYDis, 0);
            //绘制主体图边框
            GL.Color3(LineColor);
            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(-XRange, -YRange, -ZRange);
            GL.Vertex3(-XRange, -YRange, ZRange);
            GL.Vertex3(XRange, -YRange, ZRange);
            GL.Vertex3(XRange, -YRange, -ZRange);
            GL.End();

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(-XRange, YRange, -ZRange);
            GL.Vertex3(-XRange, YRange, ZRange);
            GL.Vertex3(XRange, YRange, ZRange);
            GL.Vertex3(XRange, YRange, -ZRange);
            GL.End();

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(-XRange, -YRange, -ZRange);
            GL.Vertex3(-XRange, -YRange, ZRange);
            GL.Vertex3(-XRange, YRange, ZRange);
            GL.Vertex3(-XRange, YRange, -ZRange);
            GL.End();

            GL.Begin(BeginMode.LineLoop);
            GL.Vertex3(XRange, -YRange, -ZRange);
            GL.Vertex3(XRange, -YRange, ZRange);
            GL.Vertex3(XRange, YRange, ZRange);
            GL.Vertex3(XRange, YRange, -ZRange);
            GL.End();


            // The modelview is saved and then reset to identity, so the depth scale stays upright
            // beside the model while the model turns. PopMatrix brings back the rotated matrix for
            // the model.
            GL.PushMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            //绘制Y坐标刻度线
            float endDepth = _ctrlData.data.Last().depth * 1000;
            // Number of minor ticks per major tick.
            int perY = 5;
            float depthJianGe = 0;
            // Major tick interval in millimetres. Below 10 m it is a tenth of the depth rounded up
            // to a multiple of perY, so the minor interval is whole, e.g. 4500 mm gives 450 and
            // 4321 mm 435. At 10 m and above, a tenth is rounded down to whole metres, e.g. 23400
            // mm gives 2.34, then 2, then 2000.
            if (endDepth < 10000)
            {
                depthJianGe = (float)Math.Ceiling(endDepth / 10f / perY) * perY; //1m
            }
            else
            {
                depthJianGe = (int)(endDepth / 1000 / 10f) * 1000;
            }

            List<Vector2> vertexList = new List<Vector2>();
            // Model units per millimetre. The full height 2 × YRange maps onto the last depth; for
            // example, 10 / 4500 mm gives about 0.00222 units per mm.
            float preDepth = (2 * YRange) / endDepth;

            int lineCount = 0;
            // Steps one millimetre at a time from the top of the box down, so lineCount is the
            // depth in millimetres at height i.
            for (float i = YRange; i >= -YRange; i -= preDepth)
            {
                // A minor tick every depthJianGe / perY millimetres. With 4500 mm this is every 90
                // mm, and every fifth tick (450 mm) takes the long, labelled branch below.
                if (lineCount % (depthJianGe / perY) == 0)
                {
                    Vector2 v1, v2;
                    if (lineCount % depthJianGe == 0)
                    {
                        //记录绘制垂直线
                        v1.X = -2 * XRange;
                        v1.Y = i;
                        vertexList.Add(v1);
                        v2.X = -2 * XRange - 0.3f;
                        v2.Y = i;
                        vertexList.Add(v2);
                        //绘制文本
                        Vector3 v3 = new Vector3(v2.X - 0.2f, v2.Y + _offsetYDis-0.1f, 0);
                        var pd1 = CoordinateTransform(v3);
                        // Millimetres to metres, e.g. lineCount 450 prints "0.45m".
                        string txt = String.Format("{0}m", lineCount * 0.001);
                        DrawText(txt, pd1.X, pd1.Y);
                    }
                    else
                    {
                        v1.X = -2 * XRange;
                        v1.Y = i;
                        vertexList.Add(v1);
                        v2.X = -2 * XRange - 0.2f;
                        v2.Y = i;
                        vertexList.Add(v2);
                    }
                }
                lineCount++;
            }

            // The vertical spine of the scale uses fixed coordinates that match the constructor
            // defaults XRange 1 and YRange 5.
            Vector2 sv1 = new Vector2();
            sv1.X = -1.99f;
            sv1.Y = 5f;
            vertexList.Add(sv1);
            Vector2 sv2 = new Vector2();
            sv2.X = -1.99f;
            sv2.Y = -5f;
            vertexList.Add(sv2);

            Vector2[] varray = new Vector2[vertexList.Count];
            for (int i = 0; i < vertexList.Count; i++)
            {
                varray[i] = vertexList[i];
                // The vertical shift is added to copies of the points, so vertexList keeps its
                // unshifted values.
                varray[i].Y += _offsetYDis;
            }

            // The ticks are drawn as pairs of 2D points, so each consecutive pair becomes one line
            // segment.
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.VertexPointer(2, VertexPointerType.Float, 0, varray);
            GL.DrawArrays(BeginMode.Lines, 0, vertexList.Count);
            GL.DisableClientState(ArrayCap.VertexArray);

            GL.PopMatrix();

            //绘制三维模型
            if (_ctrlData.testType == 0) //小孔
            {
                DrawHole3DModel();
            }
            else
            {
                DrawGrooving3DModel();
            }

            //获得图形的长宽进行等比例渲染
            float maxRadius = _ctrlData.calMaxRadius() * 2;

            // realY is the first sample's depth in model units, and realH is where that first ring
            // sits. Ring j sits at realH - (2 × YRange - realY) × j / (length - 1), so rings are
            // spaced evenly by index and the last one lands at -YRange. For example, with YRange
            // 5, a last depth of 4.5 m, a first depth of 0.5 m and 11 samples: realY ≈ 1.111,
            // realH ≈ 3.889 and the step is ≈ 0.889.
            float realY = (_ctrlData.data[0].depth * 1000) * preDepth;
            float realH = YRange - realY;
            int length = _ctrlData.data.Count;
            for (int i = 0; i < length; i++)
            {
                // Only the first sample coded 2 gets the callout; the break stops the search
                // there.
                if (_listDepthJugdeDate[i] == 2)
                {
                    // The callout leader starts on the ring's +X edge, runs 1.4 units right and
                    // then rises 0.4 units right and 0.5 units up to where the depth text goes.
                    Vector3 poin1 = new Vector3(_ctrlData.data[i].yRange / maxRadius * (2 * XRange), (realH - ((2 * YRange - realY) * i) / (length - 1)), 0);
                    Vector3 poin2 = new Vector3(_ctrlData.data[i].yRange / maxRadius * (2 * XRange) + 1.4f, (realH - ((2 * YRange - realY) * i) / (length - 1)), 0);
                    Vector3 poin3 = new Vector3(_ctrlData.data[i].yRange / maxRadius * (2 * XRange) + 1.8f, (realH - ((2 * YRange - realY) * i) / (length - 1)) + 0.5f, 0);
                    GL.Begin(BeginMode.LineStrip);
                    GL.Color4(0f, 0, 0, 1f);
                    GL.Vertex3(poin1);
                    GL.Vertex3(poin2);
                    GL.Vertex3(poin3);
                    GL.End();
                    //绘制深度文本
                    Vector2 txPoint = CoordinateTransform(poin3);
                    // Depth is printed in metres with three decimals, e.g. 1.25 becomes "1.250m".
                    string txt = string.Format("{0:F3}m", _ctrlData.data[i].depth);
                    DrawText(txt, txPoint.X, txPoint.Y);

                    break;
                }
            }
            
            //绘制X Y
            Vector3 point1 = new Vector3(0, -YRange, -1.5f * ZRange);
            Vector3 point2 = new Vector3(0, -YRange, (1.5f) * ZRange);
            Vector3 point3 = new Vector3(1.5f * XRange, -YRange, 0);
            Vector3 point4 = new Vector3(-1.5f * XRange, -YRange, 0);
            Vector2 pp1 = CoordinateTransform(point1);
            Vector2 pp2 = CoordinateTransform(point3);
            Vector2 pp3 = CoordinateTransform(point2);
            Vector2 pp4 = CoordinateTransform(point4);
            DrawText("X", pp1.X, pp1.Y - 10);
            DrawText("X'", pp3.X, pp3.Y - 10);
            DrawText("Y", pp2.X, pp2.Y - 10);
            DrawText("Y'", pp4.X, pp4.Y - 10);

            // Everything above was drawn into the back buffer; this shows the finished frame.
            this.SwapBuffers();
            
        }

        //绘制小孔3D模型
        private void DrawHole3DModel()
        {
            //前后扩展 测量 逆时针方向 下上右左

            //获得图形的长宽进行等比例渲染
            float endDepth = _ctrlData.data.Last().depth * 1000;
            float preDepth = (2 * YRange) / endDepth; //Y方向上比例系数
            float maxRadius = _ctrlData.calMaxRadius() * 2;

            float realY = (_ctrlData.data[0].depth * 1000) * preDepth;
            float realH = YRange - realY;
            int length = _ctrlData.data.Count;
            List<Vector3[]> beizerVertexList = new List<Vector3[]>();
            // The copy below assumes GetBezierList returns perCircle + 1 = 40 points per quarter,
            // 160 per ring.
            int perCircle = 39; //每个圆4段，画40个点

            for (int j = 0; j < length; j++)
            {
                //计算贝塞尔曲线一段，记录left和left+1的值
                //上圆 0-1段  自右向左
                BeziersInputDate linData = new BeziersInputDate();
                linData.startPoint.X = 0;
                linData.startPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.startPoint.Z = -_ctrlData.data[j].xRange / maxRadius * (2 * ZRange);
                // SDTConstant.C scales the control points along each quarter's tangents, pulling
                // the arc between the rounded and straight-line cases.
                linData.controlPoint1.X = _ctrlData.data[j].yRange / maxRadius * (2 * XRange) * SDTConstant.C;
                linData.controlPoint1.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint1.Z = -_ctrlData.data[j].xRange / maxRadius * (2 * ZRange);

                linData.controlPoint2.X = _ctrlData.data[j].yRange / maxRadius * (2 * XRange);
                linData.controlPoint2.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint2.Z = -_ctrlData.data[j].xRange / maxRadius * (2 * ZRange) * SDTConstant.C;
                linData.endPoint.X = _ctrlData.data[j].yRange / maxRadius * (2 * XRange);
                linData.endPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.endPoint.Z = 0;
                Vector3[] array1 = Algorithm.GetBezierList(linData.startPoint, linData.controlPoint1, linData.controlPoint2, linData.endPoint, perCircle); //1 2


                //下圆2-3段  自左向右
                linData = new BeziersInputDate();
                linData.startPoint.X = _ctrlData.data[j].yRange / maxRadius * (2 * XRange);
                linData.startPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.startPoint.Z = 0f;
                linData.controlPoint1.X = _ctrlData.data[j].yRange / maxRadius * (2 * XRange);
                linData.controlPoint1.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint1.Z = _ctrlData.data[j].x1Range / maxRadius * (2 * ZRange) * SDTConstant.C;
                linData.controlPoint2.X = _ctrlData.data[j].yRange / maxRadius * (2 * XRange) * SDTConstant.C;
                linData.controlPoint2.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint2.Z = _ctrlData.data[j].x1Range / maxRadius * (2 * ZRange);
                linData.endPoint.X = 0;
                linData.endPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.endPoint.Z = _ctrlData.data[j].x1Range / maxRadius * (2 * ZRange);
                Vector3[] array3 = Algorithm.GetBezierList(linData.startPoint, linData.controlPoint1, linData.controlPoint2, linData.endPoint, perCircle); //3 4


                //下圆3-4段  自右向左
                linData = new BeziersInputDate();
                linData.startPoint.X = 0;
                linData.startPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.startPoint.Z = _ctrlData.data[j].x1Range / maxRadius * (2 * ZRange);
                linData.controlPoint1.X = -_ctrlData.data[j].y1Range / maxRadius * (2 * XRange) * SDTConstant.C;
                linData.controlPoint1.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint1.Z = _ctrlData.data[j].x1Range / maxRadius * (2 * ZRange);
                linData.controlPoint2.X = -_ctrlData.data[j].y1Range / maxRadius * (2 * XRange);
                linData.controlPoint2.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint2.Z = _ctrlData.data[j].x1Range / maxRadius * (2 * ZRange) * SDTConstant.C;
                linData.endPoint.X = -_ctrlData.data[j].y1Range / maxRadius * (2 * XRange);
                linData.endPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.endPoint.Z = 0;
                Vector3[] array5 = Algorithm.GetBezierList(linData.startPoint, linData.controlPoint1, linData.controlPoint2, linData.endPoint, perCircle);


                //下圆5-6段  自左向右
                linData = new BeziersInputDate();
                linData.startPoint.X = -_ctrlData.data[j].y1Range / maxRadius * (2 * XRange);
                linData.startPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.startPoint.Z = 0;
                linData.controlPoint1.X = -_ctrlData.data[j].y1Range / maxRadius * (2 * XRange);
                linData.controlPoint1.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.controlPoint1.Z = -_ctrlData.data[j].xRange / maxRadius * (2 * ZRange) * SDTConstant.C;
                linData.controlPoint2.X = -_ctrlData.data[j].y1Range / maxRadius * (2 * XRange) * SDTConstant.C;
                linData.controlPoint2.Y = (realH - ((2 * YRange - realY) * j) / (length - 1)); ;
                linData.controlPoint2.Z = -_ctrlData.data[j].xRange / maxRadius * (2 * ZRange);
                linData.endPoint.X = 0;
                linData.endPoint.Y = (realH - ((2 * YRange - realY) * j) / (length - 1));
                linData.endPoint.Z = -_ctrlData.data[j].xRange / maxRadius * (2 * ZRange);
                Vector3[] array7 = Algorithm.GetBezierList(linData.startPoint, linData.controlPoint1, linData.controlPoint2, linData.endPoint, perCircle);

                // The four quarters are joined into one ring of 160 points. Index i / 40 picks the
                // quarter and i % 40 the point within it, e.g. i = 85 takes array3[5].
                Vector3[] array = new Vector3[(perCircle + 1) * 4];
                for (int i = 0; i < (perCircle + 1) * 4; i++)
                {
                    if (i < perCircle + 1)
                    {
                        array[i] = array1[i];
                    }
                    else if (i < (perCircle + 1) * 2)
                    {
                        array[i] = array3[i % (perCircle + 1)];
                    }
                    else if (i < (perCircle + 1) * 3)
                    {
                        array[i] = array5[i % (perCircle + 1)];
                    }
                    else if (i < (perCircle + 1) * 4)
                    {
                        array[i] = array7[i % (perCircle + 1)];
                    }
                }
                beizerVertexList.Add(array);
            }

            // Maps each ring index to the same array held in beizerVertexList.
            Dictionary<int, Vector3[]> movelist = new Dictionary<int, Vector3[]>();
            for (int i = 0; i < beizerVertexList.Count; i++)
            {
                movelist.Add(i, beizerVertexList[i]);
            }


            // One quad strip for each pair of neighbouring ring points (i, i + 1), running down
            // through every ring. This gives 159 strips that together form the tube wall.
            for (int i = 0; i < (perCircle + 1) * 4 - 1; i++)
            {
                GL.Begin(BeginMode.QuadStrip);
                for (int j = 0; j < beizerVertexList.Count; j++)
                {
                    Vector3[] varray1 = movelist[j];
                    // The colour is set per ring, so each band takes the colour code of the ring
                    // at its upper end of the strip step.
                    if (_listDepthJugdeDate[j] == 1)
                    {
                        GL.Color4(1f, 0, 0, 1f);
                    }
                    else if (_listDepthJugdeDate[j] == -1)
                    {
                        GL.Color4(1f, 1, 1, 1f);
                    }
                    else if (_listDepthJugdeDate[j] == 2)
                    {
                        GL.Color4(0f, 0, 0, 1f);
                    }
                    else
                    {
                        GL.Color4(173 / 255f, 213 / 255f, 230 / 255f, 1f);
                    }
                    var v1 = varray1[i];
                    // Scaling by 0.998 pulls the filled wall slightly toward the origin. The
                    // full-size outlines drawn next then sit just outside it and stay visible
                    // under the depth test. Y is scaled too, so the fill shifts by 0.2 %
                    // vertically.
                    v1.X = v1.X * 0.998f;
                    v1.Y = v1.Y * 0.998f;
                    v1.Z = v1.Z * 0.998f;
                    GL.Vertex3(v1);
                    v1 = varray1[i + 1];
                    v1.X = v1.X * 0.998f;
                    v1.Y = v1.Y * 0.998f;
                    v1.Z = v1.Z * 0.998f;
                    GL.Vertex3(v1);
                }
                GL.End();
            }
            

            //画空心筒体
            //根据四个点绘制平面，作为筒体图型
            for (int i = 0; i < (perCircle + 1) * 4 - 1; i++)
            {
                // Outlines each wall cell between rings j and j + 1 as three sides in
                // half-transparent black. The side along ring j is left to the cell above.
                for (int j = 0; j < beizerVertexList.Count - 1; j++)
                {
                    Vector3[] varray1 = movelist[j];
                    Vector3[] varray2 = movelist[j + 1];
                    GL.Begin(BeginMode.LineStrip);
                    GL.Color4(0f, 0, 0, 0.5f);
                    var v1 = varray1[i];
                    GL.Vertex3(v1);
                    v1 = varray2[i];
                    GL.Vertex3(v1);
                    v1 = varray2[i + 1];
                    GL.Vertex3(v1);
                    v1 = varray1[i + 1];
                    GL.Vertex3(v1);
                    GL.End();
                }
            }

        }

        //绘制槽3D模型
        private void DrawGrooving3DModel()
        {
            //获得图形的长宽进行等比例渲染
            float endDepth = _ctrlData.data.Last().depth * 1000;
            float preDepth = (2 * YRange) / endDepth; //Y方向上比例系数
            float maxRadius = _ctrlData.calMaxRadius() * 2;

            float realY = (_ctrlData.data[0].depth * 1000) * preDepth;
            float realH = YRange - realY;
            int length = _ctrlData.data.Count;
            List<Vector3[]> grooveVertexList = new List<Vector3[]>();
            for (int i = 0; i < length; i++)
            {
                // For a groove, each sample is a four-corner section: (+yRange, -xRange),
                // (+yRange, +x1Range), (-y1Range, +x1Range) and (-y1Range, -xRange) in X and Z,
                // placed at the ring height used for holes.
                Vector3[] a = new Vector3[4];
                a[0].X = _ctrlData.data[i].yRange / maxRadius * (2 * XRange);
                a[0].Y = (realH - ((2 * YRange - realY) * i) / (length - 1));
                a[0].Z = -_ctrlData.data[i].xRange / maxRadius * (2 * ZRange);

                a[1].X = _ctrlData.data[i].yRange / maxRadius * (2 * XRange);
                a[1].Y = (realH - ((2 * YRange - realY) * i) / (length - 1));
                a[1].Z = _ctrlData.data[i].x1Range / maxRadius * (2 * ZRange);

                a[2].X = -_ctrlData.data[i].y1Range / maxRadius * (2 * XRange);
                a[2].Y = (realH - ((2 * YRange - realY) * i) / (length - 1));
                a[2].Z = _ctrlData.data[i].x1Range / maxRadius * (2 * ZRange);

                a[3].X = -_ctrlData.data[i].y1Range / maxRadius * (2 * XRange);
                a[3].Y = (realH - ((2 * YRange - realY) * i) / (length - 1));
                a[3].Z = -_ctrlData.data[i].xRange / maxRadius * (2 * ZRange);
                grooveVertexList.Add(a);
            }

            Dictionary<int, Vector3[]> movelist = new Dictionary<int, Vector3[]>();
            for (int i = 0; i < grooveVertexList.Count; i++)
            {
                movelist.Add(i, grooveVertexList[i]);
            }
            // One strip per side of the section, joining corner i to corner i + 1. Side 3 wraps
            // back to corner 0 so the section closes.
            for (int i = 0; i < 4; i++) //0123
            {
                GL.Begin(BeginMode.QuadStrip);
                for (int j = 0; j < grooveVertexList.Count; j++)
                {
                    Vector3[] varray1 = movelist[j];
                    if (_listDepthJugdeDate[j] == 1)
                    {
                        GL.Color4(1f, 0, 0, 1f);
                    }
                    else if (_listDepthJugdeDate[j] == -1)
                    {
                        GL.Color4(1f, 1, 1, 1f);
                    }
                    else if (_listDepthJugdeDate[j] == 2)
                    {
                        GL.Color4(0f, 0, 0, 1f);
                    }
                    else
                    {
                        GL.Color4(173 / 255f, 213 / 255f, 230 / 255f, 1f);
                    }

                    var v1 = varray1[i];
                    v1.X = v1.X * 0.998f;
                    v1.Y = v1.Y * 0.998f;
                    v1.Z = v1.Z * 0.998f;
                    GL.Vertex3(v1);
                    if (i == 3)
                    {
                        v1 = varray1[0];
                    }
                    else
                    {
                        v1 = varray1[i + 1];
                    }
                    v1.X = v1.X * 0.998f;
                    v1.Y = v1.Y * 0.998f;
                    v1.Z = v1.Z * 0.998f;
                    GL.Vertex3(v1);
                }
                GL.End();
            }


            // Same cell outlines as the hole model, with the same wrap from corner 3 to corner 0.
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < grooveVertexList.Count - 1; j++)
                {
                    Vector3[] varray1 = movelist[j];
                    Vector3[] varray2 = movelist[j + 1];
                    GL.Begin(BeginMode.LineStrip);
                    GL.Color4(0f, 0, 0, 0.5f);
                    GL.Vertex3(varray1[i]);
                    GL.Vertex3(varray2[i]);
                    if (i == 3)
                    {
                        GL.Vertex3(varray2[0]);
                        GL.Vertex3(varray1[0]);
                    }
                    else
                    {
                        GL.Vertex3(varray2[i + 1]);
                        GL.Vertex3(varray1[i + 1]);
                    }

                    GL.End();
                }
            }
        }

        private Vector2 CoordinateTransform(Vector3 worldPos)
        {
            //gluProject函数由模型视图矩阵、投影矩阵及视口三者组成的列主矩阵M与坐标向量（obj_x,obj_y,obj_z,1）的乘积后再由Viewport变换所得：
            //M(obj_x,obj_y,obj_z,1)-->(win_x, win_y, win_z, 1)
            float[] model = new float[16];
            float[] projection = new float[16];
            
            // Reads the matrices that are current at the call. Callers therefore get the unrotated
            // mapping inside Render's identity block and the rotated one after it.
            GL.GetFloat(GetPName.ModelviewMatrix, model);
            // GL returns column-major arrays. Loading them row by row gives OpenTK's row-vector
            // form, so v × model × projection matches GL's projection × model × v.
            Matrix4 modelm = new Matrix4(model[0], model[1], model[2], model[3], model[4], model[5], model[6], model[7], model[8], model[9], model[10], model[11], model[12], model[13], model[14], model[15]);
            GL.GetFloat(GetPName.ProjectionMatrix, projection);
            Matrix4 projectionm = new Matrix4(projection[0], projection[1], projection[2], projection[3], projection[4], projection[5], projection[6], projection[7], projection[8], projection[9], projection[10], projection[11], projection[12], projection[13], projection[14], projection[15]);

            Vector4 vp = Vector4.Transform(new Vector4(worldPos, 1.0f), modelm * projectionm);
            // The divide by W gives normalized device coordinates in -1..1; a point behind the eye
            // gives W ≤ 0 and a meaningless position.
            Vector3 p = new Vector3(vp.X / vp.W, vp.Y / vp.W, vp.Z / vp.W);
            // Maps -1..1 to 0..Width and 0..Height with a bottom-left origin, matching the
            // orthographic matrix from OnResize. For example, NDC (0, 0) on an 800 × 600 control
            // gives (400, 300).
            Vector2 pp = new Vector2(((p.X + 1) * 0.5f) * (Width), ((p.Y + 1) * 0.5f) * (Height));
            return pp;
        }

        private void DrawText(string text, float xPos, float yPos)
        {
            QFontDrawing.RefreshViewport();
            // The primitives are cleared so each call draws only its own string, at the price of
            // rebuilding buffers for every label.
            _qdraw.DrawingPimitiveses.Clear();
            _qdraw.ProjectionMatrix = _projectionMatrix;
            // The text is centred on xPos and lifted 20 pixels above yPos.
            _qdraw.Print(_qfont, text, new Vector3(xPos, yPos + 20, 0), QFontAlignment.Centre, _textOpts);
            _qdraw.RefreshBuffers();
            _qdraw.Draw();
            _qdraw.DisableShader();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Space only rebuilds the projection and repaints; it does not reset rotation, shift
            // or zoom.
            if (e.KeyCode == Keys.Space)
            {
                SetupViewport();
                Invalidate();
            }
        }

        //鼠标滚轮处理事件
        private void on_MouseWheel(object sender, MouseEventArgs e)
        {
            // Negative delta (wheel toward the user) moves the eye away; each notch changes the
            // distance by one unit whatever the delta's size.
            if (e.Delta < 0)
            {
                zIndex += 1;
                if (zIndex > 50) zIndex = 50;
            }
            else if (e.Delta > 0)
            {
                zIndex -= 1;
                if (zIndex < 1) zIndex = 1;
            }
            SetupViewport();
            Invalidate();
        }
        //鼠标按下处理事件
        private void on_MouseDown(object sender, MouseEventArgs e)
        {
            msDown = true;
            oldX = e.X;
            oldY = e.Y;
            this.Cursor = Cursors.Hand;
        }
        //鼠标移动处理事件
        private void on_MouseMove(object sender, MouseEventArgs e)
        {
            if (!msDown) return;
            int offsetX = e.X - oldX;
            int offsetY = e.Y - oldY;

            // Screen Y grows downward, so dragging down lowers the model by 0.05 units per move
            // event, however far the mouse moved.
            if (offsetY > 0)
            {
                _offsetYDis -= 0.05f;
                if (_offsetYDis < -8)
                {
                    _offsetYDis = -8;
                }
            }
            else if (offsetY < 0)
            {
                _offsetYDis += 0.05f;
                if (_offsetYDis > 8)
                {
                    _offsetYDis = 8;
                }
            }

            // Horizontal drag turns the model 6 degrees about Y per move event; the angle is not
            // wrapped and keeps growing.
            if (offsetX > 0)
            {
                _rotationy += 6;
            }
            else if (offsetX < 0)
            {
                _rotationy -= 6;
            }

            SetupViewport();
            Invalidate();
            // The position is stored after every event, so each event compares only with the one
            // before it.
            oldX = e.X;
            oldY = e.Y;
        }
        //鼠标弹起处理事件
        private void on_MouseUp(object sender, MouseEventArgs e)
        {
            msDown = false;
            this.Cursor = Cursors.Default;
        }
        //鼠标离开处理事件
        private void on_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the control ends the drag, so motion back over it does nothing until the
            // button is pressed again.
            msDown = false;

        }

        private void drawText(double x, double y, double z, string s)
        {
            // Draws a textured quad whose top-left corner is at (x, y, z), 0.05 model units per
            // bitmap pixel, extending right and down. Texture row 0 is the bitmap's top row, so it
            // maps to the top edge.
            Txture tt = getTexture(s);
            GL.BindTexture(TextureTarget.Texture2D, tt.txtureid);
            double w = 0.05;
            float ww = (float)(tt.bmp.Width * w);
            float hh = (float)(tt.bmp.Height * w);
            GL.Begin(BeginMode.Polygon);
            GL.TexCoord2(0f, 0f);
            GL.Vertex3(x, y, z);
            GL.TexCoord2(1f, 0f);
            GL.Vertex3(x + ww, y, z);
            GL.TexCoord2(1f, 1f);
            GL.Vertex3(x + ww, y - hh, z);
            GL.TexCoord2(0f, 1f);
            GL.Vertex3(x, y - hh, z);
            GL.End();
        }

        private Txture getTexture(string s)
        {
            // Cached textures keep the FontSize and TitleColor they were made with; later changes
            // to those properties affect only strings that are not yet cached.
            if (fts.ContainsKey(s))
            {
                return fts[s];
            }else
            {
                Txture tt = new Txture(s, FontSize, TitleColor);
                tt.txtureid = LoadTexture(tt.bmp);
                fts.Add(s, tt);
                return tt;
            }
        }

        private int LoadTexture(Bitmap bmp)//载入纹理
        {
            GL.Enable(EnableCap.Texture2D);//设2D材质为启用     
            int gltextid;//得到一个纹理ID
            GL.GenTextures(1, out gltextid);                                 //创建纹理ID     
            GL.BindTexture(TextureTarget.Texture2D, gltextid);       //绑定纹理对象ID                                        
            // A 32bpp ARGB bitmap sits in memory as B, G, R, A bytes, which is why the upload
            // names Bgra as the source format.
            BitmapData bmpdata = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);//for transparent,use Format32bppArgb
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmpdata.Width, bmpdata.Height, 0, OpenTK.Graphics.PixelFormat.Bgra, PixelType.UnsignedByte, bmpdata.Scan0);
            bmp.UnlockBits(bmpdata); //解锁数据
            // Linear filters without mipmaps are needed here: GL's default minifying filter uses
            // mipmaps, and with only level 0 uploaded the texture would be incomplete.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
            return gltextid;//返回纹理ID
        }

        protected override void Dispose(bool disposing)
        {
            // The static Idle event would otherwise keep rendering this control after it is gone.
            Application.Idle -= Application_Idle;
            if (disposing)
            {
                // The font objects exist only after OnLoad, so the null-conditional calls cover a
                // control that was disposed before loading.
                _qfont?.Dispose();
                _qdraw?.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
