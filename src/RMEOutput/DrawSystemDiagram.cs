/*
 * Turns prepared diagram data into drawings in the active drafting view: curves become detail
 * lines, elevation marks (each a set of lines plus texts) and text notes become text notes, and
 * legends become family instances. Callers hand over the lists through the Set methods, can create
 * and activate a new drafting view with GetOrCreatDraftingView, and then call Execute inside an
 * open transaction. Execute first rewrites the shared data in place: it scales X and Y by
 * ViewScale/100, optionally mirrors the data to the left and then translates it. Only after that
 * does it draw each list, mostly one element per subtransaction. The lists hold the caller's
 * objects by reference, so a second Execute applies the transforms again to data that is already
 * transformed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Assist;
using WelviVio.Revit;
using WelviVio.LIB;
using System.IO;

namespace RMEOutput
{
    /// <summary>
    /// Holds the data lists as mutable state; set them, then call Execute once.
    /// </summary>
    public  class DrawSystemDiagram
    {
        readonly Document _doc;
        /// <summary>
        /// Optional hook run after each straight detail line is created (not after arcs), inside
        /// that line's subtransaction; if it throws, that line is rolled back and the rest of that
        /// curve list is not drawn.
        /// </summary>
        readonly Action<CurveData, DetailCurve> _setDetailLineParameters;
        /// <summary>
        /// Optional hook run only for legends whose BeElectric flag is set. It runs after the level
        /// and loop parameters are written and before rotation and mirroring.
        /// </summary>
        readonly Action<LegendData, FamilyInstance> _setFamilyInstanceParameters;
        readonly UIDocument _uiDoc;
        /// <summary>
        /// Line style for dotted curves; Execute looks it up before any curve is drawn, so it is
        /// only meaningful during or after Execute.
        /// </summary>
        GraphicsStyle _customLineStyle;
        List<CurveData> _curveList;
        /// <summary>
        /// Starts empty rather than null because SetTextTypeAndHeight and the elevation transforms
        /// iterate it without a null check.
        /// </summary>
        List<ElevationData> _elevationList = new List<ElevationData>();


        List<LegendData> _legendList;   // 2022.2.14添加，图例数据
        List<TextNoteData> _textNoteList;
        /// <summary>
        /// Base scale of the incoming data is 100. Points are multiplied by ViewScale/100, and
        /// AlignmentCtrlPoint also multiplies text offsets by it.
        /// </summary>
        int _viewScale = 100;

        public DrawSystemDiagram(UIDocument uiDoc, Action<LegendData, FamilyInstance> setFamilyInstanceParameters = null
            , Action<CurveData, DetailCurve> setDetailLineParameters = null)
        {
            _uiDoc = uiDoc;
               _doc = uiDoc.Document;
          
            this._setFamilyInstanceParameters = setFamilyInstanceParameters;
            this._setDetailLineParameters = setDetailLineParameters;
        }

        /// <summary>
        ///     获取当前视图比例
        /// </summary>
        public int ViewScale { get => _viewScale; set => _viewScale = value; }

        /// <summary>
        ///     创建新的绘图视图
        /// </summary>
        /// <param name="doc">当前文档</param>
        /// <param name="viewName">视图名称</param>
        /// <param name="disciplineNum">专业编号</param>
        /// <param name="parentDiscipline">父专业（对应的英文）</param>
        /// <param name="subDiscipline">子专业（对应的英文）</param>
        /// <param name="viewScale">视图比例，默认为100，即1:100</param>
        /// <returns>创建的新绘图视图</returns>
        public ViewDrafting CreateNewViewDrafting(Document doc, ref string viewName, int disciplineNum,
            string parentDiscipline, string subDiscipline, int viewScale = 100)
        {
            //获取所有视图的名称
            var viewNames = doc.GetElements<ViewDrafting>().Select(i => i.GetViewName());
            // viewNames is a lazy query, so each Contains re-reads the drafting views.
            // StringTools.Upgrade is applied until the name is free, and the final name reaches
            // the caller through the ref parameter.
            while (viewNames.Contains(viewName))
            {
                viewName = StringTools.Upgrade(viewName);
            }

            //新建视图
            using (var trans = new Transaction(doc, "新建视图"))
            {
                // Runs its own Transaction, so this must be called when no other transaction is
                // open on the document, unlike Execute.
                trans.Start();

                View newViewDrafting = doc.CreateViewDrafting();
                RevitVersionFuncs.SetViewName(ref newViewDrafting, viewName);
                ViewDrafting currentViewDrafting = newViewDrafting as ViewDrafting;

                currentViewDrafting.Scale = viewScale;
                // Fixed 100 by 100 ft crop square centred on the origin; ResetViewWindow zooms to
                // the same square.
                currentViewDrafting.CropBox = new BoundingBoxXYZ
                {
                    Min = new XYZ(-50, -50, 0),
                    Max = new XYZ(50, 50, 0)
                };


                // 可选的参数设置
                Parameter pa = currentViewDrafting.GetParameter(BuiltInParameter.VIEW_DISCIPLINE);
                // Discipline is written only when the parameter is integer-typed and the caller
                // passed something other than -1, the value GetOrCreatDraftingView keeps when the
                // active view has no such parameter.
                if (pa != null && pa.StorageType == StorageType.Integer)
                    if (disciplineNum != -1) //-1 不设置
                        pa.Set(disciplineNum);
                // Parameters looked up by name are optional; each is written only when present and
                // string-typed.
                pa = currentViewDrafting.GetParameter("父专业");
                if (pa != null && pa.StorageType == StorageType.String) pa.Set(parentDiscipline);
                pa = currentViewDrafting.GetParameter("子专业");
                if (pa != null && pa.StorageType == StorageType.String) pa.Set("GD");

                trans.Commit();
                return currentViewDrafting;
            }
        }

        #region 将绘图数据导入绘图视图

        /// <summary>
        ///     根据绘图数据绘制图纸
        /// </summary>
        /// <param name="TransformVector">平移图纸的向量</param>
        /// <param name="viewScale">视图比例，默认为100，1：100</param>
        public bool Execute(XYZ transformVector, int viewScale, bool beElectric = false,bool beLeft=false,double diagramWidth=0)
        {
            // Stays true unless an exception reaches this method. The Draw steps catch and log
            // their own failures, so false comes from the uncaught steps: the transform passes,
            // the line style lookup and the text overrides.
            var success = true;
            // Needs an open Transaction on the document, because the drawing steps start
            // SubTransactions.
            try
            {
                // Scaling runs first, so the translation vector is added at drawing size and is
                // not itself scaled.
                TransformByScale(viewScale);  // 比值变换

                if (beLeft)
                {
                    // BeLeft widens the translation by the frame width before mirroring negates X,
                    // so a mirrored point inside the frame lands back inside it. With width 1.378
                    // ft (420 mm at 1:100) and x = 1, mirroring gives -1, and the later move gives
                    // 0.378 plus the vector's X.
                    BeLeft(ref transformVector, diagramWidth, viewScale);

                    TransformMirrorImage(diagramWidth, viewScale);
                }

                // Electric diagrams are drawn at their scaled coordinates without translation, and
                // they also skip the elevation drawing and text overrides below.
                if (!beElectric)
                {
                    TransformByVector(transformVector);    // 平移变换
                }
              
                // Must come before DrawCurveList, which assigns this style to dotted lines.
                _customLineStyle = GetSubLineStyle("MEP虚线");

                DrawCurveList();

                if (!beElectric)
                {
                    // Sets font, height in millimetres and width factor on the elevation and
                    // general texts before any text is drawn; curves and legends are unaffected.
                    SetTextTypeAndHeight("仿宋", 3d, 0.7d);
                    DrawElevationList();
                }
               
                DrawTextNoteList();
                // Legends go last in a single subtransaction, so a legend failure rolls back only
                // the legends.
                DrawLegendList();
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                success = false;
            }
            return success;
        }

        /// <summary>
        ///     获取或创建绘制视图
        /// </summary>
        /// <param name="viewScale">绘图视图试图比例，默认100，即1：100</param>
        /// <returns></returns>
        public int GetOrCreatDraftingView(string viewName, int viewScale = 100)
        {
            // 0 means the view was created and activated, 1 means the user cancelled
            // (OperationCanceledException), and 2 means failure or no view created.
            int state = 0;
            try
            {
                // The view active at call time supplies the discipline parameters, so they are
                // read before the new view is activated.
                var currentView = _doc.ActiveView;

                // A new view is always made under the given name.
                {
                    // 获取当前视图的参数，来衍生绘图视图的参数
                    int disciplineNum = -1;
                    string parentDiscipline = "";
                    string subDiscipline = "";

                    ///获取视图的专业相关参数，用于设置绘图视图
                    GetViewParameters(currentView, ref disciplineNum, ref parentDiscipline, ref subDiscipline);

                    //创建绘图视图
                    var currentViewDrafting = CreateNewViewDrafting(_doc, ref viewName, disciplineNum,
                        parentDiscipline, subDiscipline, viewScale);

                    if (currentViewDrafting == null) return state=2;

                    // 设置当前视图为绘图视图
                    RevitUtils.SetActiveView(_uiDoc, currentViewDrafting);

                    // 重置视图窗口，使绘图都集中在显示范围
                    ResetViewWindow(currentViewDrafting.Id);
                }
            }
            catch (OperationCanceledException)
            {
                state = 1;
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                state = 2;
            }

            return state;
        }

        #endregion

        #region 放置族的公开端口

        /// <summary>
        /// Places a view-specific instance in the document's active view, so the drafting view must
        /// be active; a null symbol returns null instead of throwing.
        /// </summary>
        public FamilyInstance LayFamilyInstance(Document doc, XYZ layPoint, FamilySymbol familySymbol)
        {
            if (familySymbol == null) return null;

            return doc.Create.NewFamilyInstance(layPoint, familySymbol, doc.ActiveView);
        }

        #endregion

        #region 导入数据的公开端口

        /// <summary>
        ///     导入管线数据
        /// </summary>
        /// <param name="curveList">需要导入的曲线列表，每项是一个CurveData</param>
        public void SetCurveList(List<CurveData> curveList)
        {
            // Stores the caller's list by reference; the transform passes later overwrite the
            // points on these same CurveData objects.
            _curveList = curveList;  
        }

        /// <summary>
        ///     导入标高数据
        /// </summary>
        /// <param name="elevationList">需要导入的多个标高数据</param>
        public void SetElevation(List<ElevationData> elevationList)
        {
            // Replaces the empty default. Pass an empty list rather than null, since
            // SetTextTypeAndHeight and the elevation transforms iterate it unchecked.
            _elevationList =elevationList;  
        }

        /// <summary>
        ///     导入图例数据
        /// </summary>
        /// <param name="legendList">需要导入的多个图例数据</param>
        public void SetLegendData(List<LegendData> legendList)
        {
            // Must be set before Execute: the scale, move and mirror passes iterate it without a
            // null check, even though DrawLegendList tolerates null.
            _legendList = legendList; 
        }

        /// <summary>
        ///     导入文本数据
        /// </summary>
        /// <param name="textNoteList">需要导入的多个文字注释数据</param>
        public void SetTextNote(List<TextNoteData> textNoteList)
        {
            // Must be set before Execute for the same reason; the scale, move, mirror and style
            // passes iterate it directly.
            _textNoteList =textNoteList;
        }

        #endregion

        #region 文本类型统一化

        /// <summary>
        ///     统一所有图纸文本的文字类型，字体的宽度比例默认设为0.7，
        /// </summary>
        public void SetTextTypeAndHeight(string textTypeName = "仿宋", double textHeight = 3, double textWidthScale = 0.7d)
        {
            //标高的文本注释
            foreach (ElevationData elevationData in _elevationList)
            {
                // Elevation texts are reached through each ElevationData, so they get the same
                // overrides as the general texts.
                foreach (TextNoteData textNoteData in elevationData.ElevationText)
                {
                    SetTextTypeAndHeight(textNoteData, textTypeName, textHeight, textWidthScale);
                }
            }

            //一般的文本注释
            foreach (TextNoteData textNoteData in _textNoteList)
            {
                SetTextTypeAndHeight(textNoteData, textTypeName, textHeight, textWidthScale);
            }
        }

        #endregion

        #region 转换

        /// <summary>
        ///     转换视图 --已测试
        /// </summary>
        /// <remarks>将绘图的初始数据统一绘图比值</remarks>
        /// <param name="scale">视图目标比值</param>
        public void TransformByScale(int scale)
        {
            // At the base scale of 100 nothing changes and ViewScale keeps its current value;
            // otherwise every point's X and Y is multiplied by scale/100.
            if (scale != 100)
            {
                // Set before the passes because TransformScalePoint reads ViewScale.
                ViewScale = scale;

                ///标高转换
                TransformScaleElevationList();

                ///图纸转换
                TransformScaleCurveList(ref _curveList);
                TransformScaleTextNoteList(ref _textNoteList);
                TransformScaleLegendList();
            }
        }

        /// <summary>
        ///     图纸转换移动 --已测试
        /// </summary>
        /// <remarks>用户可能绘制了一个起始点在（0，0，0）的巨大无比的图纸，现在要把图纸约束到指定位置</remarks>
        /// <param name="vector">向量是当前转换点相对原点的方向和偏移向量</param>
        public void TransformByVector(XYZ vector)
        {
            TransformMoveElevationList(vector);
            TransformMoveCurveList(ref _curveList, vector);
            // Passing true moves every general text, including those whose value contains "<".
            TransformMoveTextNoteList(ref _textNoteList, vector, true);

            TransformMoveLegendList(vector);
        }

        /// <summary>
        ///     图纸转换移动 --已测试
        /// </summary>
        public void TransformByVectorExceptElevation(XYZ vector)
        {
            // Elevations stay where they are, and general texts whose value contains "<" keep
            // their position because false is passed.
            TransformMoveCurveList(ref _curveList, vector);
            TransformMoveTextNoteList(ref _textNoteList, vector, false);

            TransformMoveLegendList(vector);
        }

        /// <summary>
        ///     图纸镜像
        /// </summary>
        /// <param name="diagramWidth">图纸图框的宽度</param>
        /// <param name="viewScale">图纸图框的的比例</param>
        public void TransformMirrorImage(double diagramWidth, int viewScale)
        {
            // Width is in millimetres: 420 mm at scale 50 gives -(420 / 304.8 / 100 × 50) ≈ -0.689
            // ft along X. Only elevations are shifted by it and they are not mirrored, so BeLeft's
            // matching +width returns them to their plain translated position.
            XYZ vector = -XYZ.BasisX * diagramWidth/304.8 / 100.0 * viewScale;
            TransformMoveElevationList(vector);

            // Curves, texts and legends are reflected by negating X.
            TransformMirrorCurveList(ref _curveList);
            TransformMirrorTextNoteList(ref _textNoteList);

            TransformMirrorLegendList();
        }

        #endregion

        #region 图纸绘制的各种端口

        /// <summary>
        ///     设置文字
        /// </summary>
        /// <param name="textNoteData"></param>
        void CreaTextNote(TextNoteData textNoteData)
        {
            // Each text is created in its own subtransaction, so a failing text is rolled back and
            // logged while the rest continue.
            SubTransaction subTransaction = new SubTransaction(_doc);
            try
            {
                subTransaction.Start();

                //创建一个类型符合要求的文字样式
                TextNoteType textNoteType = CreatOrGetTextNoteType(textNoteData);

                //设置文字对齐对齐风格
                TextAlignFlags textAlignFlags = TextAlignStyle(textNoteData.HorizontalAlign);

                //计算文字朝向
                XYZ rightDirection = null;
                XYZ upDirection = null;
                // Only angles near 0, π/2, π or 3π/2 set the directions; any other angle leaves
                // both null when they are passed to GetTextNode.
                CalculateDocDirection(textNoteData.Angle, ref rightDirection, ref upDirection);

                //创建文字通知
                TextNote textNote = WelviVio.Revit.RevitDocumentExtension.GetTextNode(_doc, _doc.ActiveView,
                    textNoteData.LayPoint, rightDirection, upDirection, 0.1, textAlignFlags, textNoteData.TextValue);

                //设置文字样式
                textNote.TextNoteType = textNoteType;

                // Measures the needed width with a throwaway note; this value replaces the 0.1
                // width given at creation.
                var textNoteDatWidth = CreaTextWidthOnCenter(textNoteData);

                textNote.Width = textNoteDatWidth;

                // Regenerates so that Height reflects the new type and width before the vertical
                // move reads it.
                _doc.Regenerate();

                //// 垂直定位
                AlignmentCtrlPoint(textNote, textNoteData.VerticalAlign);

                subTransaction.Commit();
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                subTransaction.RollBack();
            }
        }

        /// <summary>
        ///     绘制曲线
        /// </summary>
        void DrawCurveList()
        {
            try
            {
                // A null or empty list draws nothing and is not an error.
                if (_curveList is null || _curveList.Count < 1) return;

                foreach (var curveData in _curveList)
                {
                    switch (curveData.CurveType)
                    {
                        case CurveType.Line:
                            DrawDetailLine(curveData);
                            break;
                        case CurveType.Arc:
                            DrawCurveArc(curveData);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
            }
        }

        /// <summary>
        ///     绘制一个圆弧的细节线
        /// </summary>
        /// <param name="curveData"></param>
        void DrawCurveArc(CurveData curveData)
        {
            // Arcs are built through the start, end and OnArcPoint. Unlike straight lines, they
            // get no dotted style and no parameter hook, and a failure is swallowed so the loop
            // continues.
            SubTransaction subTransaction = new SubTransaction(_doc);
            try
            {
                subTransaction.Start();

                //创建一个Line类型的曲线对象
                var arc = WelviVio.Revit.RevitDocumentExtension.CreatHYArc(_doc, curveData.StartPoint,
                    curveData.EndPoint, curveData.OnArcPoint);

                //创建一个细节线对象
                WelviVio.Revit.RevitDocumentExtension.CreatHYDetailCurve(_doc, arc);

                subTransaction.Commit();
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                subTransaction.RollBack();
            }
        }

        /// <summary>
        ///     绘制一个直线的细节线
        /// </summary>
        /// <param name="curveData"></param>
        void DrawDetailLine(CurveData curveData)
        {
            // Lines shorter than 1 mm (1/304.8 ft) are skipped; two points 0.5 mm apart draw
            // nothing and raise no error.
            if (curveData.StartPoint.DistanceTo(curveData.EndPoint) < (1 / 304.8))
                //短于1mm的线不绘制
                return;
            SubTransaction subTransaction = new SubTransaction(_doc);
            try
            {
                subTransaction.Start();

                //创建一个Line类型的曲线对象
                var line = WelviVio.Revit.RevitDocumentExtension.CreatHYLine(_doc, curveData.StartPoint,
                    curveData.EndPoint, true);

                //创建一个细节线对象
                var detailCurve = WelviVio.Revit.RevitDocumentExtension.CreatHYDetailCurve(_doc, line);
                // Only Dotted curves get _customLineStyle; all others keep the default style of
                // the created detail curve.
                if (curveData.CurveStyle == CurveStyle.Dotted) detailCurve.LineStyle = _customLineStyle;

                ///设置额外传入的参数
                _setDetailLineParameters?.Invoke(curveData, detailCurve);

                subTransaction.Commit();
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                // Rolls back only if the subtransaction is still started, then rethrows. That ends
                // the enclosing DrawCurveList loop, so the remaining curves of that list are not
                // drawn.
                if (subTransaction.GetStatus() == TransactionStatus.Started) subTransaction.RollBack();
                throw;
            }
        }

        /// <summary>
        ///     绘制标高的各种数据
        /// </summary>
        /// <param name="elevationData">标高数据</param>
        void DrawElevationData(ElevationData elevationData)
        {
            //先绘制曲线
            DrawCurveList(elevationData.ElevationLines);
            //再绘制文字
            DrawTextNoteList(elevationData.ElevationText);
        }

        /// <summary>
        ///     绘制所有标高数据
        /// </summary>
        void DrawElevationList()
        {
            try
            {
                if (_elevationList is null || _elevationList.Count < 1) return;

                // Each elevation draws its lines first, then its texts.
                foreach (var elevationData in _elevationList) DrawElevationData(elevationData);
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
            }
        }

        /// <summary>
        ///     绘制曲线列表中所有曲线
        /// </summary>
        void DrawCurveList(List<CurveData> curveList)
        {
            try
            {
                if (curveList is null || curveList.Count < 1) return;

                foreach (var curveData in curveList)
                {
                    switch (curveData.CurveType)
                    {
                        case CurveType.Line:
                            DrawDetailLine(curveData);
                            break;
                        case CurveType.Arc:
                            DrawCurveArc(curveData);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
            }
        }

        /// <summary>
        ///     获取当前视图的专业编号、父专业和子专业参数
        /// </summary>
        /// <param name="currentView">当前视图</param>
        /// <param name="disciplineNum">专业编号</param>
        /// <param name="parentDiscipline">父专业</param>
        /// <param name="subDiscipline">子专业</param>
        void GetViewParameters(View currentView, ref int disciplineNum, ref string parentDiscipline, ref string subDiscipline)
        {
            // Each value keeps the caller's default (-1 or an empty string) when the parameter is
            // missing or has another storage type.
            var parameter = currentView.GetParameter(BuiltInParameter.VIEW_DISCIPLINE);
            if (parameter != null && parameter.StorageType == StorageType.Integer) disciplineNum = parameter.AsInteger();
            parameter = currentView.GetParameter("父专业");
            if (parameter != null && parameter.StorageType == StorageType.String) parentDiscipline = parameter.AsString();
            parameter = currentView.GetParameter("子专业");
            if (parameter != null && parameter.StorageType == StorageType.String) subDiscipline = parameter.AsString();
        }

        /// <summary>
        ///     获取项目中预设的细节线样式
        /// </summary>
        /// <param name="name">细节线样式名称</param>
        GraphicsStyle GetSubLineStyle(string name)
        {
            GraphicsStyle graphicsStyle = null;
            var styles = GetLineStyles();
            foreach (GraphicsStyle style in styles)
                if (style.Name == name)
                {
                    graphicsStyle = style;
                    break;
                }

            //设一个备选方案，如果不存在会导致出错闪退
            if (graphicsStyle == null) graphicsStyle = styles.First();
            return graphicsStyle;
        }

        /// <summary>
        ///     加载图例族的方法，可以在json或其他格式中设定族的具体加载方式
        /// </summary>
        /// <param name="vFamilyName">增放置族的名称</param>
        /// <param name="vGroupName">族文件的分类文件夹名称</param>
        /// <param name="symbolName">族类型的名称</param>
        /// <returns></returns>
        FamilySymbol GetLoadFamilySymbol(string vFamilyName, string vGroupName, string symbolName = "")
        {
            FamilySymbol familySymbol = null;
            // Takes the text after the last underscore as a subfolder: "Legend_Valve" gives
            // "Valve", and a name without an underscore gives the whole name.
            string subFolderName = vFamilyName.Split('_').Last();
            SubTransaction familyIsrrExtractionSubTransaction = null;
            try
            {
                // 1）检查当前项目中有没有指定名称的家族类型
                if (string.IsNullOrEmpty(vFamilyName)) return familySymbol;
                // A symbol already in the project is used first, so the disk is only read when the
                // family is missing.
                familySymbol = WelviVio.Revit.HYRevitTools.GetFamilySymbol(vFamilyName, _doc, symbolName);

                if (familySymbol == null)
                {
                    // 确定族文件的路径
                    string fileName = string.Empty;
                    // With a group name the path is FamilyLocation/<version>/<group>/<name>.rfa;
                    // without one it is FamilyLocation/<version>/通用类/<suffix>/<name>.rfa.
                    if (!string.IsNullOrEmpty(vGroupName))
                        fileName = Path.Combine(WelviVio.LIB.Product.FamilyLocation, RevitVersion.Version, vGroupName,
                            vFamilyName + ".rfa");
                    else
                        fileName = Path.Combine(WelviVio.LIB.Product.FamilyLocation, RevitVersion.Version, "通用类",
                            subFolderName, vFamilyName + ".rfa");
                    // A missing file gives null, and DrawFamilyInstance then skips the legend
                    // without error.
                    if (!File.Exists(fileName)) return familySymbol;

                    // 加载族文件
                    familyIsrrExtractionSubTransaction = new SubTransaction(_doc);
                    familyIsrrExtractionSubTransaction.Start();
                    Family family = null;
                    // Loading happens in its own subtransaction, nested inside the legend
                    // subtransaction. A failed or throwing load rolls back only this step.
                    _doc.LoadFamily(fileName, out family);
                    // If LoadFamily leaves family null, this step is rolled back and null is
                    // returned.
                    if (family == null)
                    {
                        familyIsrrExtractionSubTransaction.RollBack();
                        return null;
                    }

                    // Looked up again by name after loading, so the loaded family must hold a
                    // symbol matching vFamilyName and symbolName; otherwise null is returned even
                    // though the load is committed.
                    familySymbol = WelviVio.Revit.HYRevitTools.GetFamilySymbol(vFamilyName, _doc, symbolName);
                    familyIsrrExtractionSubTransaction.Commit();
                }

                return familySymbol;
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                if (familyIsrrExtractionSubTransaction?.GetStatus() == TransactionStatus.Started) familyIsrrExtractionSubTransaction.RollBack();
                familySymbol = null;
            }

            return familySymbol;
        }

        /// <summary>
        ///     获取图形线设置
        /// </summary>
        List<GraphicsStyle> GetLineStyles()
        {
            List<GraphicsStyle> result = new List<GraphicsStyle>();
            FilteredElementCollector collector = new FilteredElementCollector(_doc);
            var graphicsStyleCollection = collector.OfClass(typeof(GraphicsStyle)).ToElements();
            foreach (var item in graphicsStyleCollection)
            {
                var ele = item as GraphicsStyle;
                // Keeps only styles whose category parent is the built-in Lines category, and of
                // those only the ones whose name matches one of Lines' subcategories.
                if (ele.GraphicsStyleCategory.Parent != null &&
                    ele.GraphicsStyleCategory.Parent.Id.IntegerValue == (int) BuiltInCategory.OST_Lines)
                {
                    CategoryNameMapIterator ir = ele.GraphicsStyleCategory.Parent.SubCategories.ForwardIterator();
                    ir.Reset();
                    while (ir.MoveNext())
                    {
                        var subCategorie = ir.Current as Category;
                        if (subCategorie != null)
                            if (ele.Name == subCategorie.Name)
                                result.Add(ele);
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///     计算文字朝向相关的方向
        /// </summary>
        /// <param name="angle">文字角度</param>
        /// <param name="rightDirection">右方向</param>
        /// <param name="upDirection">上方向</param>
        void CalculateDocDirection(double angle, ref XYZ rightDirection, ref XYZ upDirection)
        {
            // Angles within 0.01 rad of 0 or π give text along +X with up +Y. Angles within 0.001
            // of π/2 or within 0.01 of 3π/2 give text running along +Y with up -X.
            if (System.Math.Abs(0 - angle) < 0.01 || System.Math.Abs(Math.PI - angle) < 0.01)
            {
                rightDirection = XYZ.BasisX;
                upDirection = XYZ.BasisY;
            }
            else if (System.Math.Abs(angle - 0.5 * Math.PI) < 0.001 || System.Math.Abs(1.5 * Math.PI - angle) < 0.01)
            {
                rightDirection = XYZ.BasisY;
                upDirection = -1 * XYZ.BasisX;
            }
        }

        /// <summary>
        ///     设置文本框内的文本位置
        /// </summary>
        /// <param name="textAlignStyle">水平对齐方式</param>
        TextAlignFlags TextAlignStyle(string textAlignStyle)
        {
            TextAlignFlags textAlignFlags;
            // Any unrecognised or null value falls back to centre alignment.
            if (textAlignStyle == "居中")
                textAlignFlags = TextAlignFlags.TEF_ALIGN_CENTER;
            else if (textAlignStyle == "左对齐")
                textAlignFlags = TextAlignFlags.TEF_ALIGN_LEFT;
            else if (textAlignStyle == "右对齐")
                textAlignFlags = TextAlignFlags.TEF_ALIGN_RIGHT;
            else
                textAlignFlags = TextAlignFlags.TEF_ALIGN_CENTER;
            return textAlignFlags;
        }

        /// <summary>
        ///     获取文本样式
        /// </summary>
        /// <param name="textNoteData">文字标注数据</param>
        TextNoteType CreatOrGetTextNoteType(TextNoteData textNoteData)
        {
            TextNoteType textNoteType = null;

            // With font 仿宋 and height 3 the key is "仿宋_3.00_0度"; a transparent background adds
            // "_透明", so opaque and transparent texts get separate types.
            var key = textNoteData.TextTypeName + "_" +
                      (textNoteData.TextHeight).ToString("#0.00") + "_" +
                      "0度";
            //背景透明的样式单独区分
            if (textNoteData.BackgroudTransparency == 0)
                key += "_透明";

            // The type is fetched by key, and its parameters are rewritten on every call so it
            // matches this text's data.
            textNoteType = _doc.GetTextNoteTypeDuplicate(key);
            SetupTextNoteType(textNoteType, textNoteData);
            return textNoteType;
        }

        /// <summary>
        ///     修改文本的宽度属性字段
        /// </summary>
        /// <param name="textNoteData">文本数据结构</param>
        double CreaTextWidthOnCenter(TextNoteData textNoteData)
        {
            // Returns 0 if the measurement fails, and that 0 is then assigned as the text width.
            double textNoteDatWidth = 0;
            SubTransaction subTransaction = new SubTransaction(_doc);
            try
            {
                subTransaction.Start();
                TextNoteType textNoteType = CreatOrGetTextNoteType(textNoteData);
                TextNote textNote = _doc.HYCreatTextNote(textNoteData.TextTypeName, textNoteData.TextValue,
                    textNoteData.LayPoint);

                textNote.TextNoteType = textNoteType;
                // 加文末偏移让字体看起来可以居中正常
                textNoteDatWidth = textNote.Width + 0.7 / 304.8; // 英尺，加0.7mm的余量
                subTransaction.RollBack();// 回滚给强行导入样式
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                if (subTransaction.GetStatus() == TransactionStatus.Started) subTransaction.RollBack();
            }

            return textNoteDatWidth;
        }

        /// <summary>
        ///     绘制图例
        /// </summary>
        /// <param name="legendData"></param>
        FamilyInstance DrawFamilyInstance(LegendData legendData)
        {
            // A null symbol (blank name, missing file or failed load) makes this legend silently
            // skipped.
            var familySymbol = GetLoadFamilySymbol(legendData.LegendName, legendData.FamilyFolder, legendData.SymbolName);
            if (familySymbol == null) return null;
            // Revit needs the symbol activated before instances of it can be placed.
            if (!familySymbol.IsActive)
                familySymbol.Activate();
            var familyInstance = LayFamilyInstance(_doc, legendData.LayPoint, familySymbol);
            // Regenerates so the instance's location is current for the rotation and mirror steps.
            _doc.Regenerate();
            return familyInstance;
        }

        /// <summary>
        ///     绘制图例列表
        /// </summary>
        void DrawLegendList()
        {
            // One subtransaction covers all legends: an exception from any of them rolls back
            // every legend placed so far, while a legend whose family can't be found is only
            // skipped.
            SubTransaction subTransaction = new SubTransaction(_doc);
            try
            {
                // Returning here happens before Start, so the subtransaction is never started.
                if (_legendList == null || _legendList.Count < 1) return;

                subTransaction.Start();

                foreach (var item in _legendList)
                {
                    var fi = DrawFamilyInstance(item);
                    if (fi != null)
                    {
                        ///设置放置族的参数
                        if (item.LevelName != null)
                        {
                            // Written only when a level name is given and the instance has a
                            // writable 所在级别 parameter.
                            Parameter parameter = fi.GetParameter("所在级别");
                            SetLevelParam(parameter, item.LevelName);
                        }

                        // A LoopNum of 0 means no loop number is written.
                        if (item.LoopNum != 0)
                        {
                            Parameter parameter = fi.GetParameter("循环次数");
                            SetLoopNumParam(parameter, item.LoopNum);
                        }

                        if (item.BeElectric)
                            //预留方法入口，用于在电专业中设置额外的参数
                            _setFamilyInstanceParameters?.Invoke(item, fi);

                        // Rotation comes before mirroring. After ResetMirror the fi reference may
                        // point to a deleted element, so nothing uses it afterward.
                        ResetFamilyInstanceAngle(fi, item.Angle, item.LayPoint);
                        ResetMirror(fi, item.Mirror);
                    }
                }

                subTransaction.Commit();
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
                subTransaction.RollBack();
            }
        }

        /// <summary>
        ///     重新设置镜像参数
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="mirror"></param>
        void ResetMirror(FamilyInstance fi, bool mirror)
        {
            // Elements that cannot be mirrored keep their unmirrored instance.
            if (mirror && ElementTransformUtils.CanMirrorElement(_doc, fi.Id))
            {
                // 以符号的中心线所在的直线为镜像直线，符号中心线所在直线由一个XYZ构成
                var symbolLcation = (fi.Location as LocationPoint).Point;

                // 两个参数，第一个参数是要镜像的族实例的id，第二个参数可以是平面也可以是单位向量
                var plane = HYRevitTools.CreatePlane(XYZ.BasisX, symbolLcation);
                // The mirror plane is built from XYZ.BasisX and the instance's own insertion
                // point, so the symbol is flipped about its own position.
                ElementTransformUtils.MirrorElement(_doc, fi.Id, plane);

                // 镜像生成了副本，删除原族实例
                _doc.Delete(fi.Id);
            }
        }

        /// <summary>
        ///     重置族实例的角度
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="angle">图例旋转的角度</param>
        /// <param name="legendLayPoint">图例摆放的中心点</param>
        void ResetFamilyInstanceAngle(FamilyInstance fi, double angle, XYZ legendLayPoint)
        {
            if (fi == null) return;

            var rotator = new WelviVio.Revit.HYRotateFamilyInstance();

            //获取用于设置图例族放置的中心点
            var facilitySymbeLayPoint = (fi.Location as LocationPoint).Point;
            // Angle is stored in radians and converted to degrees here, so π/2 becomes 90.
            rotator.RotateElem(_doc, fi, angle / Math.PI * 180);

            //旋转后将图例移回期望的放置点
            XYZ moveVector = legendLayPoint.Subtract(facilitySymbeLayPoint);
            // The instance moves by the wanted lay point minus the location read before rotating:
            // placed at (1, 1, 0) with lay point (1, 2, 0), it moves by (0, 1, 0).
            rotator.MoveElem(moveVector, fi);
        }

        /// <summary>
        ///     设置层级属性
        /// </summary>
        /// <param name="parameter">参数类型的结构体</param>
        /// <param name="level">层级的字符串</param>
        void SetLevelParam(Parameter parameter, string level)
        {
            // Missing or read-only parameters are ignored without error.
            if (parameter is null || parameter.IsReadOnly) return;

            parameter.Set(level);
        }

        /// <summary>
        ///     设置循环系统参数
        /// </summary>
        /// <param name="parameter">参数类型的结构体</param>
        /// <param name="loopNum">系统编号</param>
        void SetLoopNumParam(Parameter parameter, double loopNum)
        {
            if (parameter is null || parameter.IsReadOnly) return;

            // Written as a double.
            parameter.Set(loopNum);
        }

        /// <summary>
        ///     设置文本注释样式
        /// </summary>
        /// <param name="textNoteType">文本类型类型</param>
        /// <param name="textNoteData">文本注释数据结构</param>
        void SetupTextNoteType(TextNoteType textNoteType, TextNoteData textNoteData)
        {
            // Each parameter is set only if the type has it, through the null-conditional call.
            textNoteType.get_Parameter(BuiltInParameter.TEXT_FONT)?.Set(textNoteData.TextTypeName);
            // 3 mm becomes 3 / 304.8 ≈ 0.00984 ft.
            textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE)?.Set(textNoteData.TextHeight / 304.8); // 要把毫米转成英尺哦
            textNoteType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE)?.Set(textNoteData.TextWidthScale);
            textNoteType.get_Parameter(BuiltInParameter.TEXT_BACKGROUND)
                ?.Set(textNoteData.BackgroudTransparency); //设置为0是透明的，设为1是不透明的
            textNoteType.get_Parameter(BuiltInParameter.LINE_PEN)?.Set(0); //线宽最小，使得数字和字母显得粗一些
        }

        /// <summary>
        ///     设置文本注释参数
        /// </summary>
        /// <param name="textNoteData">文本注释数据结构</param>
        /// <param name="textTypeName">文本字体名称</param>
        /// <param name="textHeight">字体高度</param>
        /// <param name="textWidthtScale">字体宽度比例</param>
        void SetTextTypeAndHeight(TextNoteData textNoteData, string textTypeName, double textHeight,
            double textWidthtScale)
        {
            // An empty font name, or a zero height or width factor, keeps the value already in the
            // data.
            if (!string.IsNullOrEmpty(textTypeName)) textNoteData.TextTypeName = textTypeName;
            if (textHeight != 0) textNoteData.TextHeight = textHeight;
            if (textWidthtScale != 0) textNoteData.TextWidthScale = textWidthtScale;
        }

        /// <summary>
        ///     将文本向上移动
        /// </summary>
        /// <remarks>结合居中偏移，达到自下而上的视觉效果</remarks>
        /// <param name="textNote">文本通知对象</param>
        /// <param name="verticalalign">垂直定位方式</param>
        void AlignmentCtrlPoint(TextNote textNote, string verticalalign)
        { 
            // The shift is the note's height times ViewScale. 顶部 moves it the full amount along
            // the text's up direction, 居中 moves it half, and any other value leaves it in place.
            var move = textNote.Height * ViewScale;
            if (verticalalign == "顶部")
            {
                ElementTransformUtils.MoveElement(_doc, textNote.Id, textNote.UpDirection * move);
            }
            else if (verticalalign == "居中")
            {
                ElementTransformUtils.MoveElement(_doc, textNote.Id, textNote.UpDirection * move / 2);
            }
        }

        /// <summary>
        ///     绘制文本列表中所有文本注释
        /// </summary>
        void DrawTextNoteList(List<TextNoteData> textNoteList)
        {
            try
            {
                // A null or empty list draws nothing and is not an error.
                if (textNoteList == null || textNoteList.Count < 1) return;

                foreach (var textNoteData in textNoteList)
                    CreaTextNote(textNoteData);
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
            }
        }

        /// <summary>
        ///     绘制文本标注数据
        /// </summary>
        void DrawTextNoteList()
        {
            try
            {
                // Each text draws in its own subtransaction, so one failure doesn't stop the loop.
                if (_textNoteList == null || _textNoteList.Count < 1) return;

                foreach (var textNoteData in _textNoteList) 
                    CreaTextNote(textNoteData);
                
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "DrawSystemDiagram");
            }
        }

        /// <summary>
        ///     设置指定的视图窗口，使得所有绘图数据都集中到视图窗口上
        /// </summary>
        /// <param name="currentViewId">视图的id</param>
        void ResetViewWindow(ElementId currentViewId)
        {
            // Acts only if the view is open in the UI; otherwise nothing happens.
            var uiView = _uiDoc.GetOpenUIViews().FirstOrDefault(i => i.ViewId.Equals(currentViewId));
            if (uiView == null) return;

            // 缩放到固定的显示范围
            var min = new XYZ(-50, -50, -10);
            var max = new XYZ(50, 50, 10);

            // Same ±50 ft square as the crop box set when the view was created, so the view opens
            // centred on the origin.
            uiView.ZoomAndCenterRectangle(min, max);
        }
        #endregion

        #region 转换方法相关内容
     
        /// <summary>
        ///     为方面计算单位比例，对曲线数据进行转换
        /// </summary>
        /// <remarks>只在一个类内部使用，并无公开端口</remarks>
        ///<param name="curveList">传入的项目数据</param>
        void TransformScaleCurveList(ref List<CurveData> curveList)
        {
            // Only X and Y are scaled; Z is kept.
            foreach (var curveData in curveList)
            {
                curveData.StartPoint = TransformScalePoint(curveData.StartPoint);
                curveData.EndPoint = TransformScalePoint(curveData.EndPoint);
                curveData.OnArcPoint = TransformScalePoint(curveData.OnArcPoint);
            }
        }

        /// <summary>
        ///     曲线列表转换移动
        /// </summary>
        /// <remarks>发生位移只可能是在图纸转换之后的事儿</remarks>
        void TransformMoveCurveList(ref List<CurveData> curveList, XYZ vector)
        {
            // Null points stay null through TransformMoveElement, so curves without an OnArcPoint
            // pass through unchanged.
            foreach (var curveData in curveList)
            {
                curveData.StartPoint = TransformMoveElement(curveData.StartPoint, vector);
                curveData.EndPoint = TransformMoveElement(curveData.EndPoint, vector);
                curveData.OnArcPoint = TransformMoveElement(curveData.OnArcPoint, vector);
            }
        }

        /// <summary>
        ///     曲线列表镜像
        /// </summary>
        /// <param name="curveList"></param>
        void TransformMirrorCurveList(ref List<CurveData> curveList)
        {
            foreach (var curveData in curveList)
            {
                curveData.StartPoint = TransformMirror(curveData.StartPoint);
                curveData.EndPoint = TransformMirror(curveData.EndPoint);
                curveData.OnArcPoint = TransformMirror(curveData.OnArcPoint);
            }
        }

        void TransformScaleElevationList()
        {
            foreach (var elevationData in _elevationList)
            {
                // The lists are changed element by element, so the ref locals only pass
                // references; the ElevationData objects themselves are updated.
                var curveList = elevationData.ElevationLines;
                var textNoteList = elevationData.ElevationText;
                TransformScaleCurveList(ref curveList);
                TransformScaleTextNoteList(ref textNoteList);
            }
        }

        void TransformMoveElevationList(XYZ vector)
        {
            foreach (var elevationData in _elevationList)
            {
                var curveList = elevationData.ElevationLines;
                var textNoteList = elevationData.ElevationText;
                TransformMoveCurveList(ref curveList, vector);
                TransformMoveTextNoteList(ref textNoteList, vector, true);
            }
        }

        void TransformScaleLegendList()
        {
            // Only the insertion point is scaled; the symbol's own size is not.
            foreach (var item in _legendList)
            {
                item.LayPoint = TransformScalePoint(item.LayPoint);
            }
        }

        void TransformMoveLegendList(XYZ vector)
        {
            foreach (var item in _legendList)
            {
                item.LayPoint = TransformMoveElement(item.LayPoint, vector);
            }
        }

        void TransformMirrorLegendList()
        {
            foreach (var item in _legendList)
            {
                //对图例的方向做调整
                item.LayPoint = TransformMirror(item.LayPoint);

                // Only mirrorable legends toggle their flag, so mirroring twice restores it;
                // ResetMirror later acts on true.
                if (item.CanMirror) //可镜像的图例切换镜像状态
                    if (!item.Mirror) item.Mirror = true;
                    else item.Mirror = false;
            }
        }

        /// <summary>
        ///     转换后的点位，为方面计算单位比例，对点位数据进行转换
        /// </summary>
        /// <remarks>只在一个类内部使用，并无公开端口</remarks>
        ///<param name="point">传入的初始点</param>
        /// <returns>转换后的点</returns>
        XYZ TransformScalePoint(XYZ point)
        { 
                XYZ resultPoint = null;
                if (point != null)
                {
                    // ViewScale 50 gives 0.5, so (10, 4, 1) becomes (5, 2, 1).
                    double actualScale = ViewScale / 100.0;
                    resultPoint = new XYZ(point.X * actualScale, point.Y * actualScale, point.Z);
                }

                return resultPoint;
        }

      

        /// <summary>
        ///     点位平移
        /// </summary>
        /// <param name="point"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        XYZ TransformMoveElement(XYZ point, XYZ vector)
        {
            XYZ resultPoint = null;
            if (point != null)
            {
                // A null point yields null instead of throwing.
                resultPoint = point + vector;
            }

            return resultPoint;
        }

        /// <summary>
        ///     用于实现镜像翻转的方法
        /// </summary>
        /// <param name="point">XYZ点</param>
        /// <returns></returns>
        XYZ TransformMirror(XYZ point)
        {
            XYZ resultPoint = null;
            if (point != null)
            {
                // Reflects across the YZ plane through the origin: (3, 2, 0) becomes (-3, 2, 0).
                resultPoint = new XYZ(-point.X, point.Y, point.Z);
            }

            return resultPoint;
        }

        /// <summary>
        ///     文本列表转换放大
        /// </summary>
        /// <param name="textNoteList"></param>
        void TransformScaleTextNoteList(ref List<TextNoteData> textNoteList)
        {
            foreach (var textNoteData in textNoteList) textNoteData.LayPoint = TransformScalePoint(textNoteData.LayPoint);
        }

        /// <summary>
        ///     文本列表转换移动
        /// </summary>
        /// <param name="textNoteList"></param>
        void TransformMoveTextNoteList(ref List<TextNoteData> textNoteList, XYZ vector, bool beElevationList = true)
        {
            foreach (var textNoteData in textNoteList)
            {
                // With beElevationList false, texts whose value contains "<" stay where they are;
                // with true, every text moves.
                if (beElevationList || !textNoteData.TextValue.Contains("<")) 
                    textNoteData.LayPoint = TransformMoveElement(textNoteData.LayPoint, vector);
            }
        }

        void TransformMirrorTextNoteList(ref List<TextNoteData> textNoteList)
        {
            foreach (var textNoteData in textNoteList)
            {
                //对文字的方向做调整
                textNoteData.LayPoint = TransformMirror(textNoteData.LayPoint);
                // Only texts at angle exactly 0 get left and right alignment swapped; rotated and
                // centred texts keep theirs.
                if (textNoteData.Angle != 0) continue;

                if (textNoteData.HorizontalAlign == "右对齐") textNoteData.HorizontalAlign = "左对齐";
                else if (textNoteData.HorizontalAlign == "左对齐") textNoteData.HorizontalAlign = "右对齐";
            }
        }

        void BeLeft(ref XYZ vector, double diagramWidth, int viewScale)
        {
           if(vector != null)
            {
                // Add returns a new XYZ, which goes back to the caller through ref; a null vector
                // is left as is. A 420 mm width at scale 100 adds about 1.378 ft to X.
                vector= vector.Add(XYZ.BasisX * diagramWidth/304.8 / 100.0 * viewScale);
            }
        }
        #endregion
    }
}
