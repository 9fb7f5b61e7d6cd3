/*
 * Holds the choices for building a material table from a Revit model and turns them into a list of
 * elements. The constructor takes the active document, maps the three discipline name arrays to
 * BuiltInCategory values, and lists the names of the document's duct and pipe system types.
 * Callers then set the statistics mode and its inputs: categories plus levels, one region's points
 * and curves, or fire-area polygons with their views and transforms. FilterElements gathers
 * matching elements from the host and, when link statistics is on, from loaded links, and appends
 * them to SelectElements. Level and region modes first narrow candidates with bounding-box
 * outlines, and region modes then test each element's location against the polygons. A static
 * helper copies a tree node's check state down to all of its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;

using WelviVio.Revit;
using WelviVio.LIB;



namespace RMEOutput.MaterialTable
{
    /// <summary>
    /// 材料表设置
    /// </summary>
    public class MaterialTableSetting
    {
        /// <summary>
        /// Category names per discipline. The same strings key BuiltInCategoryDic, and
        /// groupCategoryToDic pairs them with categories by array position, so reordering an array
        /// changes which category a name resolves to.
        /// </summary>
        readonly string[] _HVACCategory = { "风管", "风管管件", "风管附件", "风道末端", "软风管", "风管隔热层", "风管隔声层", "管道", "管件", "管道附件", "软管", "管道隔热层", "机械设备" };
        /// <summary>
        /// Only entries 5 and 6 are keyed on their own. The other entries are the same strings as
        /// HVAC entries, so lookups for them resolve through the HVAC pairs.
        /// </summary>
        readonly string[] _PlumbingCategory = { "管道", "管件", "管道附件", "软管", "管道隔热层", "卫浴装置", "喷淋头与配接件", "机械设备" };
        readonly string[] _ElectricCategory = { "常规模型", "电气设备", "电气装置", "照明设备", "照明装置", "数据设备", "火警设备", "电话设备", "通讯设备", "安全设备", "护理呼叫设备", "桥架", "桥架配件", "线管", "线管配件", "导线" };
        /// <summary>
        /// Filled once by groupCategoryToDic. Dictionary.Add throws on a repeated key, so each
        /// mapped name may occur only once across the three arrays.
        /// </summary>
        readonly Dictionary<string, BuiltInCategory> BuiltInCategoryDic = new Dictionary<string, BuiltInCategory>();

        /// <summary>
        /// Kept from the constructor, which reads the active UI document and document from it.
        /// </summary>
        readonly private ExternalCommandData m_commandData;//Revit程序命令数据对象
        private Autodesk.Revit.DB.Document _doc;
        private UIDocument _uidoc;
        private HYWindowHandle _wndRevitHandle;          

        private List<Level> _selectLevels;
        private List<Level> _allLevel;
        private List<Element> _selectElements;
        /// <summary>
        /// Readonly and exposed only through a getter, so callers fill this list in place rather
        /// than replacing it. FilterElements builds its OR category filter from its contents.
        /// </summary>
        private readonly List<BuiltInCategory> _selectCategories;
        readonly private List<string> _selectDuctSystems;
        readonly private List<string> _selectPipeSystems;

        private SpecialtyType _selectSpecialtyType;
        private StatisticsType _selectStatisticsType;
        /// <summary>
        /// ByArea inputs. The points form the polygon for the point-in-polygon tests, and the
        /// curves are its edges, which are checked for crossings with element curves.
        /// </summary>
        private List<XYZ> _selectAreaPoints;
        private List<Curve> _selectAreaCurves;
        /// <summary>
        /// These four lists run in parallel by index. Entry i of the points, curves, view plans and
        /// transforms must describe the same fire area, because FilterElements and
        /// ByPointAndCurvesCollectorInters read them with one shared index.
        /// </summary>
        private List<List<XYZ>> _selectFireAreaPoints;
        private List<List<Curve>> _selectFireAreaCurves;
        private List<ViewPlan> _selectFireAreaViewPlans;
        private List<Transform> _selectFireAreaTransforms;


        /// <summary>
        /// Names of the document's system types, filled by the constructor through
        /// GetPipeAndDuctSystem. They are kept apart from the SelectPipeSystem and SelectDuctSystem
        /// lists.
        /// </summary>
        private List<string> _pipeSystems;
        private List<string> _ductSystems;
        /// <summary>
        /// When true, FilterElements first gathers link documents and transforms, and then also
        /// collects from each gathered link.
        /// </summary>
        private bool _isStatisticsLinkModel;


        /// <summary>
        /// 链接文档
        /// </summary>
        List<Autodesk.Revit.DB.Document> _listTransforDoc { get; set; } = new List<global::Autodesk.Revit.DB.Document>();

        /// <summary>
        /// 链接变化
        /// </summary>
        List<Autodesk.Revit.DB.Transform> _listTransforms { get; set; } = new List<Transform> ();

        private bool _isMergeFitting;


        #region ============================属性=============================
        /// <summary>
        /// 当前文档
        /// </summary>
        public Autodesk.Revit.DB.Document doc 
        { 
            get 
            { 
                return _doc; 
            } 
            set 
            { 
                _doc = value; 
            } 
        }

        /// <summary>
        /// 交互文档
        /// </summary>
        public Autodesk.Revit.UI.UIDocument uiDoc 
        { 
            get 
            { 
                return _uidoc; 
            } 
            set 
            { 
                _uidoc = value; 
            } 
        }

        /// <summary>
        /// Revit句柄
        /// </summary>
        public HYWindowHandle _wndRevit 
        { 
            get 
            { 
                return _wndRevitHandle; 
            } 
            set 
            { 
                _wndRevitHandle = value; 
            } 
        }

        /// <summary>
        /// 选择的楼层
        /// </summary>
        public List<Level> SelectLevels 
        { 
            get 
            { 
                return _selectLevels; 
            } 
            set 
            { 
                _selectLevels = value; 
            } 
        }

        /// <summary>
        /// 所有楼层
        /// </summary>
        public List<Level> AllLevels
        { 
            get 
            { 
                return _allLevel; 
            } 
            set 
            { 
                _allLevel = value; 
            } 
        }

        /// <summary>
        /// 选择的元素
        /// </summary>
        public List<Element> SelectElements 
        { 
            get 
            { 
                return _selectElements; 
            } 
            set 
            { 
                _selectElements = value; 
            } 
        }

        /// <summary>
        /// 选择的族别
        /// </summary>
        public List<BuiltInCategory> SelectCategory
        { 
            get 
            { 
                return _selectCategories; 
            } 
        }

        /// <summary>
        /// 选择的风管系统
        /// </summary>
        public List<string> SelectDuctSystem 
        { 
            get 
            { 
                return _selectDuctSystems; 
            } 
        }

        /// <summary>
        /// 选择的管道系统
        /// </summary>
        public List<string> SelectPipeSystem
        { 
            get 
            { 
                return _selectPipeSystems; 
            } 
        }

        /// <summary>
        /// 选择的专业
        /// </summary>
        public SpecialtyType SelectSpecialtyType 
        { 
            get 
            { 
                return _selectSpecialtyType; 
            } 
            set 
            { 
                _selectSpecialtyType = value; 
            } 
        }

        /// <summary>
        /// 统计类型
        /// </summary>
        public StatisticsType SelectStatisticsType 
        { 
            get 
            { 
                return _selectStatisticsType; 
            } 
            set 
            { 
                _selectStatisticsType = value; 
            } 
        }

        /// <summary>
        /// 选择的区域
        /// </summary>
        public List<XYZ> SelectAreaPoints 
        { 
            get 
            { 
                return _selectAreaPoints; 
            } 
            set 
            { 
                _selectAreaPoints = value; 
            } 
        }

        /// <summary>
        /// 选择的区域
        /// </summary>
        public List<Curve> SelectAreaCurves 
        { 
            get 
            { 
                return _selectAreaCurves; 
            } 
            set 
            { 
                _selectAreaCurves = value; 
            } 
        }

        /// <summary>
        /// 防火分区
        /// </summary>
        public List<List<XYZ>> SelectFireAreaPoints 
        { 
            get 
            { 
                return _selectFireAreaPoints; 
            } 
            set 
            { 
                _selectFireAreaPoints = value; 
            } 
        }

        /// <summary>
        /// 防火分区曲线
        /// </summary>
        public List<List<Curve>> SelectFireAreaCurves 
        { 
            get 
            { 
                return _selectFireAreaCurves; 
            } 
            set 
            { 
                _selectFireAreaCurves = value; 
            } 
        }

        /// <summary>
        /// 防火分区平面视图
        /// </summary>
        public List<ViewPlan> SelectFireAreaViewPlans 
        { 
            get 
            { 
                return _selectFireAreaViewPlans; 
            } 
            set 
            { 
                _selectFireAreaViewPlans = value; 
            } 
        }

        /// <summary>
        /// 防火分区变换
        /// </summary>
        public List<Transform> SelectFireAreaTransforms 
        { 
            get 
            { 
                return _selectFireAreaTransforms; 
            } 
            set 
            { 
                _selectFireAreaTransforms = value; 
            } 
        }

        /// <summary>
        /// 管道系统
        /// </summary>
        public List<string> PipeSystems 
        { 
            get 
            { 
                return _pipeSystems; 
            } 
            set 
            { 
                _pipeSystems = value; 
            } 
        }

        /// <summary>
        /// 风管系统
        /// </summary>
        public List<string> DuctSystems 
        { 
            get 
            { 
                return _ductSystems; 
            } 
            set 
            { 
                _ductSystems = value; 
            } 
        }

        /// <summary>
        /// 是否统计链接模型
        /// </summary>
        public bool IsStatisticsLinkModel 
        { 
            get 
            { 
                return _isStatisticsLinkModel; 
            } 
            set 
            { 
                _isStatisticsLinkModel = value; 
            } 
        }

        /// <summary>
        /// 合并水管管件
        /// </summary>
        public bool IsMergeFitting 
        { 
            get 
            { 
                return _isMergeFitting; 
            } 
            set 
            { 
                _isMergeFitting = value; 
            } 
        }

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="commandData">Revit命令数据</param>
        /// <param name="wndRevit">Revit句柄</param>
        public MaterialTableSetting ( ExternalCommandData commandData, HYWindowHandle wndRevit )
        {
            m_commandData = commandData;
            // The document must be active when the command runs. doc and uiDoc are read from it
            // here, and GetPipeAndDuctSystem below queries doc.
            uiDoc = commandData.Application.ActiveUIDocument;//Revit客户端界面上当前活动的文档对象
            doc = commandData.Application.ActiveUIDocument.Document;//Revit活动文档
            _wndRevit = wndRevit;

            SelectLevels = new List<Level> ();
            AllLevels = new List<Level> ();
            SelectElements = new List<Element> ();
            // The readonly lists have no setter, so they are created here. Every list starts
            // empty, so callers can add to them without null checks.
            _selectCategories = new List<BuiltInCategory> ();
            _selectDuctSystems = new List<string> ();
            _selectPipeSystems = new List<string> ();
            // HVAC is the specialty until a caller sets another.
            SelectSpecialtyType = SpecialtyType.HVAC;

            SelectAreaPoints = new List<XYZ> ();
            SelectAreaCurves = new List<Curve> ();

            SelectFireAreaPoints = new List<List<XYZ>> ();
            SelectFireAreaCurves = new List<List<Curve>> ();
            SelectFireAreaViewPlans = new List<ViewPlan> ();
            SelectFireAreaTransforms = new List<Transform> ();
            IsStatisticsLinkModel = false;
            _listTransforDoc = new List<Autodesk.Revit.DB.Document> ();
            _listTransforms = new List<Transform> ();

            IsMergeFitting = false;

            PipeSystems = new List<string> ();
            DuctSystems = new List<string> ();

            // The map must be built exactly once per instance, because a second call would add
            // duplicate keys and throw. GetPipeAndDuctSystem needs doc, which is assigned above.
            groupCategoryToDic ();
            GetPipeAndDuctSystem ();
        }

        /// <summary>
        /// 分组Category
        /// </summary>
        private void groupCategoryToDic()
        {
            // Each name is taken by its index in the array, so this list must stay in step with
            // the order of _HVACCategory.
            BuiltInCategoryDic.Add(_HVACCategory[0], BuiltInCategory.OST_DuctCurves);
            BuiltInCategoryDic.Add(_HVACCategory[1], BuiltInCategory.OST_DuctFitting);
            BuiltInCategoryDic.Add(_HVACCategory[2], BuiltInCategory.OST_DuctAccessory);
            BuiltInCategoryDic.Add(_HVACCategory[3], BuiltInCategory.OST_DuctTerminal);
            BuiltInCategoryDic.Add(_HVACCategory[4], BuiltInCategory.OST_FlexDuctCurves);
            BuiltInCategoryDic.Add(_HVACCategory[5], BuiltInCategory.OST_DuctInsulations);
            BuiltInCategoryDic.Add(_HVACCategory[6], BuiltInCategory.OST_DuctLinings);
            BuiltInCategoryDic.Add(_HVACCategory[7], BuiltInCategory.OST_PipeCurves);
            BuiltInCategoryDic.Add(_HVACCategory[8], BuiltInCategory.OST_PipeFitting);
            BuiltInCategoryDic.Add(_HVACCategory[9], BuiltInCategory.OST_PipeAccessory);
            BuiltInCategoryDic.Add(_HVACCategory[10], BuiltInCategory.OST_FlexPipeCurves);
            BuiltInCategoryDic.Add(_HVACCategory[11], BuiltInCategory.OST_PipeInsulations);
            BuiltInCategoryDic.Add(_HVACCategory[12], BuiltInCategory.OST_MechanicalEquipment);

            // Plumbing entries 0 to 4 equal HVAC entries 7 to 11, and entry 7 equals HVAC entry
            // 12. Those are already keyed above, and adding them again would throw.
            BuiltInCategoryDic.Add(_PlumbingCategory[5], BuiltInCategory.OST_PlumbingFixtures);
            BuiltInCategoryDic.Add(_PlumbingCategory[6], BuiltInCategory.OST_Sprinklers);

            // All sixteen electric names differ from the HVAC and plumbing ones, so every index
            // from 0 to 15 is added.
            BuiltInCategoryDic.Add(_ElectricCategory[0], BuiltInCategory.OST_GenericModel);
            BuiltInCategoryDic.Add(_ElectricCategory[1], BuiltInCategory.OST_ElectricalEquipment);
            BuiltInCategoryDic.Add(_ElectricCategory[2], BuiltInCategory.OST_ElectricalFixtures);
            BuiltInCategoryDic.Add(_ElectricCategory[3], BuiltInCategory.OST_LightingFixtures);
            BuiltInCategoryDic.Add(_ElectricCategory[4], BuiltInCategory.OST_LightingDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[5], BuiltInCategory.OST_DataDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[6], BuiltInCategory.OST_FireAlarmDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[7], BuiltInCategory.OST_TelephoneDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[8], BuiltInCategory.OST_CommunicationDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[9], BuiltInCategory.OST_SecurityDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[10], BuiltInCategory.OST_NurseCallDevices);
            BuiltInCategoryDic.Add(_ElectricCategory[11], BuiltInCategory.OST_CableTray);
            BuiltInCategoryDic.Add(_ElectricCategory[12], BuiltInCategory.OST_CableTrayFitting);
            BuiltInCategoryDic.Add(_ElectricCategory[13], BuiltInCategory.OST_Conduit);
            BuiltInCategoryDic.Add(_ElectricCategory[14], BuiltInCategory.OST_ConduitFitting);
            BuiltInCategoryDic.Add(_ElectricCategory[15], BuiltInCategory.OST_Wire);
        }

        /// <summary>
        /// 根据类别获取管道或者风管系统
        /// </summary>
        private void GetPipeAndDuctSystem()
        {
            // Both results replace the empty lists the constructor created.
            DuctSystems = GetTypebyCategory(typeof(Autodesk.Revit.DB.Mechanical.MechanicalSystemType), BuiltInCategory.OST_DuctSystem);
            PipeSystems = GetTypebyCategory(typeof(Autodesk.Revit.DB.Plumbing.PipingSystemType), BuiltInCategory.OST_PipingSystem);
        }

        /// <summary>
        /// 根据类别获取管道或者风管系统
        /// </summary>
        /// <param name="kind">系统类型</param>
        /// <param name="builtInCtegory">内置类别</param>
        /// <returns>系统名称</returns>
        private List<string> GetTypebyCategory(System.Type kind, BuiltInCategory builtInCtegory)
        {
            List<string> list = new List<string>();
            var collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            // OfClass together with OfCategory keeps only system-type elements of the given
            // category. Their Name values are returned in collector order, one per element.
            var elements = collector.OfClass(kind).OfCategory(builtInCtegory).ToElements();
            foreach (var element in elements.ToList())
            {
                list.Add(element.Name);
            }
            return list;
        }

        /// <summary>
        /// 根据类别获取内置类型
        /// </summary>
        /// <param name="CategoryName">类别名称</param>
        /// <returns>内置类别，找不到时为INVALID</returns>
        public BuiltInCategory GetCategoryByName ( string CategoryName )
        {
            // This is a linear scan over the map. When no key matches, FirstOrDefault yields the
            // default KeyValuePair, whose Key is null, and that is how a miss is detected. For
            // example, a name found in none of the arrays returns INVALID.
            var builtInCategory = BuiltInCategoryDic.Where(p => p.Key == CategoryName).FirstOrDefault();
            if ( builtInCategory.Key == null )
            {
                return BuiltInCategory.INVALID;
            }
            return builtInCategory.Value;
        }

        /// <summary>
        /// 根据专业查找族别
        /// </summary>
        /// <param name="type">专业</param>
        /// <returns>族别名称</returns>
        public string [] GetCategorysBySpecialtyType ( SpecialtyType type )
        {
            // The arrays returned are the instance's own fields, not copies. Writing into a
            // returned array changes what later calls return.
            string [] categorys;
            switch ( type )
            {
                case SpecialtyType.HVAC:
                    categorys = _HVACCategory;
                    break;
                case SpecialtyType.Plumbing:
                    categorys = _PlumbingCategory;
                    break;
                case SpecialtyType.Electric:
                    categorys = _ElectricCategory;
                    break;
                default:
                    // Any other specialty gets an empty array rather than null.
                    categorys = new string [] { };
                    break;
            }

            return categorys;

        }

        /// <summary>
        /// 筛选元素
        /// </summary>
        public void FilterElements ()
        {
            if ( IsStatisticsLinkModel )
            {
                // Transforms are always gathered in the ByArea form, one per loaded link, whatever
                // the statistics type. Each call appends to both link lists.
                GetLinkDocsAndTransform(doc, _listTransforDoc, _listTransforms, StatisticsType.ByArea);
            }

            List<Element> filterResult = new List<Element>();
            // One category filter per selected category, plus the host duct and pipe categories
            // when insulation or lining is selected, all combined with OR.
            LogicalOrFilter categoryFilter = new LogicalOrFilter(GetElementFileter(SelectCategory));
            FilteredElementCollector elementCollector = new FilteredElementCollector(doc);
            // The collector is not limited to instances, so element types in these categories also
            // pass. The final loop drops them.
            elementCollector.WherePasses(categoryFilter);

            if ( SelectStatisticsType == StatisticsType.ByModel )
            {
                // ByModel takes every match in the host and every match in each gathered link,
                // with no spatial test.
                filterResult = elementCollector.ToList ();

                //判断是否统计链接
                foreach ( var currdoc in _listTransforDoc )
                {
                    var linkcollector = new FilteredElementCollector(currdoc);
                    filterResult.AddRange(linkcollector.WherePasses(categoryFilter).ToList());
                }
            }

            // ByFloor with no selected levels, and ByArea with fewer than three points, leave
            // filterResult empty, so nothing new is added.
            if ( SelectStatisticsType == StatisticsType.ByFloor && SelectLevels.Count > 0 )
            {
                // The same host-level outlines are applied to each link collector, with no link
                // transform applied to them.
                elementCollector = ByLevelCollector(elementCollector);
                filterResult = elementCollector.ToList();

                foreach ( var currdoc in _listTransforDoc )
                {
                    var linkcollector = new FilteredElementCollector(currdoc);
                    linkcollector.WherePasses(categoryFilter);
                    linkcollector = ByLevelCollector(linkcollector);
                    filterResult.AddRange(linkcollector.ToList());
                }

            }
            //按区域进行统计
            else if ( SelectStatisticsType == StatisticsType.ByArea && SelectAreaPoints.Count > 2 )
            {
                // The single region is wrapped as a one-element list so the multi-region helper
                // can be reused. Index 0 then pairs its points with its curves.
                var pointss = new List<List<XYZ>>() { SelectAreaPoints };
                var curvess = new List<List<Curve>>() { SelectAreaCurves };
                filterResult = ByPointAndCurvesCollectorInters(elementCollector, pointss, curvess);
                //遍历链接模型，把相交的的元素添加到选择列表里
                for ( int i = 0; i < _listTransforDoc.Count; i++ )
                {
                    var currdoc = _listTransforDoc [ i ];
                    var currTransform = _listTransforms [ i ];
                    // GetTotalTransform maps link coordinates into host coordinates. Its inverse
                    // therefore carries the host region into the link's own coordinates, where the
                    // link elements' locations are expressed.
                    currTransform = currTransform.Inverse;
                    var linkcollector = new FilteredElementCollector(currdoc);
                    linkcollector.WherePasses(categoryFilter);
                    //链接模型点，先逆变换，相当于把点转换到与主模型同一个坐标系
                    var tempPoints = pointss.Select(p => p.Select(p1Item => currTransform.OfPoint(p1Item)).ToList()).ToList();
                    //链接模型曲线，变成相同的曲线
                    var tempCurves = curvess.Select(p => p.Select(p1Item => p1Item.CreateTransformed(currTransform)).ToList()).ToList();
                    filterResult.AddRange(ByPointAndCurvesCollectorInters(linkcollector, tempPoints, tempCurves));
                }
            }
            //统计所有楼层的防火分区
            else if ( SelectStatisticsType == StatisticsType.ByFireArea && SelectFireAreaPoints.Count > 0 )
            {
                // Each fire area with a non-null transform is moved by that transform, and the
                // moved lists replace the stored ones in place. Both the host pass and the link
                // loop below then read the moved geometry. A null transform leaves its area
                // unchanged.
                for ( int i = 0 ; i < SelectFireAreaPoints.Count ; i++ )
                {
                    var currentTransform = SelectFireAreaTransforms [ i ];
                    if ( currentTransform != null )
                    {
                        SelectFireAreaPoints [ i ] = SelectFireAreaPoints [ i ].Select(p => currentTransform.OfPoint(p)).ToList();
                        SelectFireAreaCurves [ i ] = SelectFireAreaCurves [ i ].Select(p => p.CreateTransformed(currentTransform)).ToList();
                    }
                }
                // The host pass uses the same category-filtered collector as the other modes. All
                // fire areas are tested together.
                filterResult.AddRange(ByPointAndCurvesCollectorInters(elementCollector, SelectFireAreaPoints, SelectFireAreaCurves));

                for ( int i = 0 ; i < _listTransforDoc.Count ; i++ )
                {
                    var currdoc = _listTransforDoc [ i ];
                    var currTransform = _listTransforms [ i ];
                    // _listTransforms holds one transform per link document (gathered as ByArea).
                    currTransform = currTransform.Inverse;
                    var linkcollector = new FilteredElementCollector(currdoc);
                    linkcollector.WherePasses(categoryFilter);
                    //链接模型点，先逆变换，相当于把点转换到与主模型同一个坐标系
                    var tempPoints = SelectFireAreaPoints.Select(p => p.Select(p1Item => currTransform.OfPoint(p1Item)).ToList()).ToList();
                    //链接模型曲线，变成相同的曲线
                    var tempCurves = SelectFireAreaCurves.Select(p => p.Select(p1Item => p1Item.CreateTransformed(currTransform)).ToList()).ToList();
                    filterResult.AddRange(ByPointAndCurvesCollectorInters(linkcollector, tempPoints, tempCurves));
                }

            }

            // Results are appended to SelectElements without clearing it, so repeated calls
            // accumulate. The Contains check keeps each element once, including elements that
            // ByPointAndCurvesCollectorInters returned more than once.
            foreach ( var item in filterResult )
            {
                // Types are skipped. FamilySymbol and MEPCurveType both derive from ElementType,
                // so the ElementType test alone would also catch them.
                if ( item is FamilySymbol )
                {
                    continue;
                }

                if ( item is MEPCurveType || item is Autodesk.Revit.DB.ElementType )
                {
                    continue;
                }

                if ( SelectElements.Contains(item) )
                {
                    continue;
                }

                //机械设备
                if ( item.Category.Id.IntegerValue == -2001140 )
                {
                    SelectElements.Add(item);
                    continue;
                }
                else
                {
                    SelectElements.Add(item);
                }
            }
        }


        /// <summary>
        /// 获取文档中的链接文档
        /// </summary>
        /// <param name="document">当前文档</param>
        /// <param name="listDocs">链接文档集合</param>
        /// <param name="listTransforms">链接变换集合</param>
        /// <param name="statisticsType">统计类型</param>
        public static void GetLinkDocsAndTransform ( Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.Document> listDocs, List<Transform> listTransforms, StatisticsType statisticsType )
        {
            // An instance whose link document is null, such as an unloaded link, is skipped.
            // listDocs therefore holds only links that return a document.
            foreach ( var rlinstance in GetAllRevitLinkInstancesInDoc(document) )
            {
                if ( rlinstance == null )
                {
                    continue;
                }
                var linkDoc = rlinstance.GetLinkDocument();
                if ( linkDoc == null )
                {
                    continue;
                }
                // The total transform places the link's coordinates in the host's coordinates and
                // is stored for later inversion.
                var _transform = rlinstance.GetTotalTransform();
                listDocs.Add(linkDoc);
                //如果统计方式是防火分区，就要获取视平面是防火分区的链接的变换集合

                if ( statisticsType == StatisticsType.ByArea )
                {
                    // In ByArea mode exactly one transform is added per kept link, so
                    // listTransforms lines up with listDocs index for index.
                    listTransforms.Add(_transform);
                }
                else
                {
                    // In other modes, one copy of the link transform is added per area element
                    // found in matching area plan views. listTransforms then lines up with areas
                    // rather than links and can differ in length from listDocs. A link with no
                    // such areas adds none.
                    FilteredElementCollector filteredElementCollector = new FilteredElementCollector(linkDoc);
                    //获取所有的面积平面视图，筛选出名称中包含"建筑防火分区"字样（与选择窗口的列表一致）的视图
                    List<ViewPlan> elements = filteredElementCollector.OfClass(typeof(ViewPlan)).Cast<ViewPlan>().ToList().FindAll(i => i.ViewType == ViewType.AreaPlan && i.Title.Contains("建筑防火分区"));

                    foreach ( var view in elements )
                    {
                        // The collector is scoped to the view, so only areas that belong to that
                        // view are counted. Each one adds a transform.
                        foreach ( Element element in new FilteredElementCollector(linkDoc, view.Id).OfCategory(BuiltInCategory.OST_Areas).ToList() )
                        {
                            listTransforms.Add(_transform);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 通过楼层筛选元素
        /// </summary>
        /// <param name="param">元素收集器</param>
        /// <returns>筛选后的收集器</returns>
        private FilteredElementCollector ByLevelCollector ( FilteredElementCollector param )
        {
            // One bounding-box filter per selected level, combined with OR, so an element passes
            // if its box meets the height band of any chosen level.
            IList<ElementFilter> bbfilter = new List<ElementFilter>();
            BoundingBoxIntersectsFilter intersectsFilter = null;
            for ( int i = 0 ; i < SelectLevels.Count ; i++ )
            {
                intersectsFilter = new BoundingBoxIntersectsFilter(OutlineByLevel(SelectLevels [ i ]));
                bbfilter.Add(intersectsFilter);
            }
            var logicBoundingFilter = new LogicalOrFilter(bbfilter);
            // WherePasses narrows the given collector itself and returns it, so the caller's
            // collector is changed.
            return param.WherePasses(logicBoundingFilter);
        }

        /// <summary>
        /// 通过点与与曲集过滤包围盒相交的元素，再通过射线法确定元素的具体位置
        /// </summary>
        /// <param name="param">元素收集器</param>
        /// <param name="selectPointss">区域点集</param>
        /// <param name="selectCurvess">区域曲线集</param>
        /// <returns>区域内的元素</returns>
        private List<Element> ByPointAndCurvesCollectorInters ( FilteredElementCollector param, List<List<XYZ>> selectPointss, List<List<Curve>> selectCurvess )
        {
            IList<ElementFilter> bbfilter = new List<ElementFilter>();
            BoundingBoxIntersectsFilter intersectsFilter = null;
            // Outlines take their height from the active view's range, except in ByFireArea mode,
            // where region i uses SelectFireAreaViewPlans[i]. That list must then have at least as
            // many entries as there are regions.
            Autodesk.Revit.DB.View currplan = doc.ActiveView;
            for ( int i = 0 ; i < selectPointss.Count ; i++ )
            {

                if(SelectStatisticsType == StatisticsType.ByFireArea)
                {
                    currplan = SelectFireAreaViewPlans [ i ];
                }
                
                intersectsFilter = new BoundingBoxIntersectsFilter(OutlineByPoint(selectPointss [ i ],currplan ));
                bbfilter.Add(intersectsFilter);
            }
            var logicBoundingFilter = new LogicalOrFilter(bbfilter);
            // The bounding-box prefilter runs first, so the point-in-polygon and crossing tests
            // run only on elements whose boxes meet some region's outline.
            param.WherePasses(logicBoundingFilter);
            var elements = param.ToList();
            List<Element> result = new List<Element>();
            foreach ( var item in elements )
            {
                for ( int i = 0 ; i < selectPointss.Count ; i++ )
                {
                    // Once an element is in the result, it is not tested against the remaining
                    // regions.
                    if ( result.Contains(item) )
                    {
                        break;
                    }
                    // Elements whose Location is neither a point nor a curve (insulation, lining)
                    // are not taken; their rows come from the ducts and pipes they belong to.
                    if ( item.Location is LocationPoint )
                    {
                        var elepoint = ( ( LocationPoint ) item.Location ).Point;
                        if ( HYRevitTools.PointInPloygon(selectPointss [ i ], elepoint) )
                        {
                            result.Add(item);
                        }
                    }
                    else if ( item.Location is LocationCurve )
                    {
                        var curve = ( ( LocationCurve ) item.Location ).Curve;
                        var start = curve.GetEndPoint(0);
                        var end = curve.GetEndPoint(1);

                        // A curve with either end inside the region counts as inside.
                        if ( HYRevitTools.PointInPloygon(selectPointss [ i ], start) || HYRevitTools.PointInPloygon(selectPointss [ i ], end) )
                        {
                            result.Add(item);
                        }
                        else
                        {
                            // Z is dropped from both ends so the following tests work in plan.
                            var newlinestart = HYRevitTools.SetZToZero(start);
                            var newlineend = HYRevitTools.SetZToZero(end);
                            //如果两个点很近,认为点在多边形内
                            if ( newlinestart.DistanceTo(newlineend) < UnitConvert.MmToFeet(1) )
                            {
                                // A curve whose plan length is below the margin, such as a
                                // vertical riser, is tested as a single point using its flattened
                                // start.
                                if ( HYRevitTools.PointInPloygon(selectPointss [ i ], newlinestart) )
                                {
                                    result.Add(item);
                                }
                            }
                            else
                            {
                                // Otherwise the plan segment is checked against every boundary
                                // edge, and any crossing counts. This catches segments that pass
                                // through the region with both ends outside. Each crossing adds
                                // the element again, so one element can appear several times.
                                var line = new HYLine(newlinestart, newlineend);

                                //遍历区域内是否存在线段的交点,如果没有则认为线段不再多边形内
                                foreach ( var selectcurve in selectCurvess [ i ] )
                                {
                                    XYZ selectend0 = selectcurve.GetEndPoint(0);
                                    XYZ selectend1 = selectcurve.GetEndPoint(1);
                                    //曲线两个端点过近则认为该曲线长度为0，这种情况一般是圆弧
                                    if ( selectend0.DistanceTo(selectend1) < UnitConvert.MmToFeet(1) )
                                    {
                                        continue;
                                    }
                                    // Each boundary curve is replaced by the straight chord
                                    // between its ends, so an arc edge is tested as a line.
                                    var selectline = Line.CreateBound(selectend0, selectend1);
                                    var falgPoint = line.IntersectionPoint(selectline);
                                    if ( null != falgPoint )
                                    {
                                        result.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// 获取筛选器
        /// </summary>
        /// <param name="listCategory">类别集合</param>
        /// <returns>类别筛选器集合</returns>
        public IList<ElementFilter> GetElementFileter ( List<BuiltInCategory> listCategory )
        {
            IList<ElementFilter> filters = new List<ElementFilter>();
            ElementCategoryFilter categoryFilter = null;
            for ( int i = 0 ; i < listCategory.Count ; i++ )
            {
                categoryFilter = new ElementCategoryFilter(listCategory [ i ]);
                filters.Add(categoryFilter);
            }
            //风管隔热层和隔声层依附于风管及风管管件
            if ( listCategory.Contains(BuiltInCategory.OST_DuctInsulations) || listCategory.Contains(BuiltInCategory.OST_DuctLinings) )
            {
                // The host duct categories are added so that ducts and fittings carrying the
                // selected insulation or lining also enter the collection. AddCategoryFilter skips
                // any category that was already selected.
                AddCategoryFilter(BuiltInCategory.OST_DuctCurves, listCategory, filters);
                AddCategoryFilter(BuiltInCategory.OST_DuctFitting, listCategory, filters);
            }
            //管道隔热层依附于管道及管件
            if ( listCategory.Contains(BuiltInCategory.OST_PipeInsulations) )
            {
                AddCategoryFilter(BuiltInCategory.OST_PipeCurves, listCategory, filters);
                AddCategoryFilter(BuiltInCategory.OST_PipeFitting, listCategory, filters);
            }

            return filters;
        }

        /// <summary>
        /// 当类别集合中没有该类别时添加类别筛选器
        /// </summary>
        /// <param name="n">类别</param>
        /// <param name="list">类别集合</param>
        /// <param name="filters">筛选器集合</param>
        private void AddCategoryFilter ( BuiltInCategory n, List<BuiltInCategory> list, IList<ElementFilter> filters )
        {
            ElementCategoryFilter categoryFilter = null;
            // A category already in the list already has a filter from the loop in
            // GetElementFileter, so it is not added twice.
            if ( list.Contains(n) )
            {
                return;
            }
            categoryFilter = new ElementCategoryFilter(n);
            filters.Add(categoryFilter);
        }

        /// <summary>
        /// 获取碰撞框
        /// </summary>
        /// <param name="xys">区域点集</param>
        /// <param name="currview">视图</param>
        /// <returns>包围盒</returns>
        private Outline OutlineByPoint ( List<XYZ> xys, Autodesk.Revit.DB.View currview )
        {
            // The view range supplies the outline's Z extent. Get3DOutLineByPointAndHeight reads
            // index 0 as the bottom and index 1 as the top.
            double [] viewRange = RevitAPIUIOperate.GetRealViewRange(currview);
            return Get3DOutLineByPointAndHeight(xys, viewRange);
        }

        /// <summary>
        /// 根据点集与视图范围获取三维包围盒
        /// </summary>
        /// <param name="xys">区域点集</param>
        /// <param name="viewRange">视图范围</param>
        /// <returns>包围盒</returns>
        private Outline Get3DOutLineByPointAndHeight ( List<XYZ> xys, double [] viewRange )
        {
            // Example: points (0,0), (3,-1) and (2,5) with range [0, 10] give a min of (0,-1,0)
            // and a max of (3,5,10).
            double [] range_XY = Get2DRangeByPonitList(xys);
            XYZ min = new XYZ(range_XY [ 0 ], range_XY [ 2 ], viewRange [ 0 ]);
            XYZ max = new XYZ(range_XY [ 1 ], range_XY [ 3 ], viewRange [ 1 ]);
            return new Outline(min, max);
        }

        /// <summary>
        /// 获取点集的X,Y范围
        /// </summary>
        /// <param name="xys">点集</param>
        /// <returns>最小X、最大X、最小Y、最大Y</returns>
        private double[] Get2DRangeByPonitList ( List<XYZ> xys )
        {
            // An empty list returns four zeros, and a single point gives a box of zero width and
            // depth at that point.
            double [] result = new double [ 4 ];
            for ( int i = 0 ; i < xys.Count ; i++ )
            {
                // The first point seeds all four bounds, so the later comparisons start from a
                // real coordinate rather than zero.
                if ( i == 0 )
                {
                    result [ 0 ] = xys [ 0 ].X;
                    result [ 1 ] = xys [ 0 ].X;
                    result [ 2 ] = xys [ 0 ].Y;
                    result [ 3 ] = xys [ 0 ].Y;
                    continue;
                }

                if ( xys [ i ].X < result [ 0 ] )
                {
                    result [ 0 ] = xys [ i ].X;
                }
                if ( xys [ i ].X > result [ 1 ] )
                {
                    result [ 1 ] = xys [ i ].X;
                }
                if ( xys [ i ].Y < result [ 2 ] )
                {
                    result [ 2 ] = xys [ i ].Y;
                }
                if ( xys [ i ].Y > result [ 3 ] )
                {
                    result [ 3 ] = xys [ i ].Y;
                }
            }

            return result;
        }

        /// <summary>
        /// 获取楼层的包围盒
        /// </summary>
        /// <param name="leve">楼层</param>
        /// <returns>包围盒</returns>
        private Outline OutlineByLevel ( Level leve )
        {
            double [] viewRange = GetLevelRange(leve);
            return Get3DOutLineByLevelRange(leve, viewRange);
        }

        /// <summary>
        /// 根据楼层标高范围获取三维包围盒
        /// </summary>
        /// <param name="leve">楼层</param>
        /// <param name="viewRange">标高范围</param>
        /// <returns>包围盒</returns>
        private Outline Get3DOutLineByLevelRange ( Level leve, double [] viewRange )
        {
            // XY spans ±10000 feet so plan position does not exclude elements. Z is pulled in by
            // UnitConvert.MmToFeet(1) at both ends, so the band stops just short of both level
            // planes. Example: levels at 0 and 10 give Z from 0+m to 10−m.
            XYZ min = new XYZ(-10000, -10000, viewRange [ 0 ] + UnitConvert.MmToFeet(1));
            XYZ max = new XYZ(10000, 10000, viewRange [ 1 ] - UnitConvert.MmToFeet(1));
            return new Outline(min, max);
        }

        /// <summary>
        /// 获取楼层的标高范围
        /// </summary>
        /// <param name="leve">楼层</param>
        /// <returns>本层标高与上一层标高</returns>
        private double [] GetLevelRange ( Level leve )
        {
            // The lower bound is this level's elevation, and the upper bound comes from the next
            // entry in AllLevels.
            return new double [] { leve.Elevation, GetUpLevelElevationByLevel(leve) };
        }

        /// <summary>
        /// 获取上一楼层的标高
        /// </summary>
        /// <param name="leve">楼层</param>
        /// <returns>上一楼层的标高</returns>
        private double GetUpLevelElevationByLevel ( Level leve )
        {
            double result = 0;
            // AllLevels must contain leve and list levels by rising elevation, because the entry
            // after it is taken as the level above.
            int index = AllLevels.IndexOf(leve);
            if ( index == AllLevels.Count - 1 )
            {
                // The last level in AllLevels gets a fixed upper bound of 5000, not an offset from
                // its own elevation.
                return result + 5000;
            }
            else
            {
                return AllLevels [ index + 1 ].Elevation;
            }
        }


        /// <summary>
        /// 获取文档中的所有链接
        /// </summary>
        /// <param name="document">文档</param>
        /// <returns>链接实例集合</returns>
        public static List<Autodesk.Revit.DB.RevitLinkInstance> GetAllRevitLinkInstancesInDoc ( Autodesk.Revit.DB.Document document )
        {
            // Collects the ids of link instances first, then loads each element by its id.
            ICollection<ElementId> revElements = new FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.RevitLinkInstance)).ToElementIds();
            //储存链接
            List<Autodesk.Revit.DB.RevitLinkInstance> rlinstances = new List<Autodesk.Revit.DB.RevitLinkInstance>();
            foreach ( ElementId id in revElements )
            {
                Element e = document.GetElement(id);
                // This is an exact type comparison, so only elements whose runtime type is
                // RevitLinkInstance itself are kept.
                if ( e.GetType() == typeof(Autodesk.Revit.DB.RevitLinkInstance) )
                {
                    if ( e as Autodesk.Revit.DB.RevitLinkInstance != null )
                        rlinstances.Add(e as Autodesk.Revit.DB.RevitLinkInstance);
                }
            }
            return rlinstances;
        }


        /// <summary>
        /// 修改节点选中状态
        /// </summary>
        /// <param name="currNode">当前节点</param>
        /// <param name="state">选中状态</param>
        public static void SetChildNodeCheckedState ( TreeNode currNode, bool state )
        {
            TreeNodeCollection nodes = currNode.Nodes;
            // A node with no children ends the recursion.
            if ( nodes.Count == 0 )
                return;
            foreach ( TreeNode tn in nodes )
            {
                // Every descendant is set depth-first. The node passed in keeps its own checked
                // state.
                tn.Checked = state;
                SetChildNodeCheckedState(tn, state);
            }
        }

    }
}
