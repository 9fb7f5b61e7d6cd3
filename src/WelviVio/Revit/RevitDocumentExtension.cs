using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit
{
    /// <summary>
    /// 文档、视图、文字注释、详图线的辅助方法
    /// </summary>
    public static class RevitDocumentExtension
    {
        public static IEnumerable<T> GetElements<T>(this Document doc) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>();
        }

        public static string GetViewName(this View view)
        {
            return view.Name;
        }

        /// <summary>
        /// 用绘图视图类型新建绘图视图
        /// </summary>
        public static View CreateViewDrafting(this Document doc)
        {
            // First throws when the document has no drafting view type, and creating the view
            // needs an open transaction.
            ViewFamilyType type = doc.GetElements<ViewFamilyType>().First(i => i.ViewFamily == ViewFamily.Drafting);
            return ViewDrafting.Create(doc, type.Id);
        }

        /// <summary>
        /// 取指定名称的文字类型,没有时复制第一个文字类型并命名
        /// </summary>
        public static TextNoteType GetTextNoteTypeDuplicate(this Document doc, string name)
        {
            List<TextNoteType> types = doc.GetElements<TextNoteType>().ToList();
            // Names are matched exactly. Otherwise the first text type is duplicated, which needs
            // an open transaction, and First throws when there are no text types.
            return types.FirstOrDefault(i => i.Name == name) ?? (TextNoteType)types.First().Duplicate(name);
        }

        /// <summary>
        /// 在当前视图按文字本身的宽度创建文字注释(类型按名称,没有时取第一个文字类型)
        /// </summary>
        public static TextNote HYCreatTextNote(this Document doc, string typeName, string text, XYZ point)
        {
            List<TextNoteType> types = doc.GetElements<TextNoteType>().ToList();
            // Falls back to the first text type, and the note is placed in the active view.
            TextNoteType type = types.FirstOrDefault(i => i.Name == typeName) ?? types.First();
            return TextNote.Create(doc, doc.ActiveView.Id, point, text, type.Id);
        }

        /// <summary>
        /// 创建文字注释:right为文字方向,up为文字向上方向
        /// </summary>
        public static TextNote GetTextNode(Document doc, View view, XYZ origin, XYZ right, XYZ up, double width, TextAlignFlags align, string text)
        {
            // Always uses the first text type in the document.
            TextNote note = TextNote.Create(doc, view.Id, origin, width, text, doc.GetElements<TextNoteType>().First().Id);
            // Any flag other than right or center gives left alignment.
            note.HorizontalAlignment = align == TextAlignFlags.TEF_ALIGN_RIGHT ? HorizontalTextAlignment.Right
                : align == TextAlignFlags.TEF_ALIGN_CENTER ? HorizontalTextAlignment.Center : HorizontalTextAlignment.Left;
            // Only the XY of right matters. For example, (0,1,0) gives π/2, rotated about a
            // vertical axis through origin.
            double angle = Math.Atan2(right.Y, right.X);
            if (angle != 0)
            {
                ElementTransformUtils.RotateElement(doc, note.Id, Line.CreateBound(origin, origin + XYZ.BasisZ), angle);
            }
            return note;
        }

        public static Curve CreatHYArc(Document doc, XYZ start, XYZ end, XYZ onArc)
        {
            return Arc.Create(start, end, onArc);
        }

        public static Line CreatHYLine(Document doc, XYZ start, XYZ end, bool bound)
        {
            // An unbound line runs through start in the direction end - start.
            return bound ? Line.CreateBound(start, end) : Line.CreateUnbound(start, end - start);
        }

        /// <summary>
        /// 在当前视图创建详图线
        /// </summary>
        public static DetailCurve CreatHYDetailCurve(Document doc, Curve curve)
        {
            // Needs an open transaction and an active view that accepts detail lines.
            return doc.Create.NewDetailCurve(doc.ActiveView, curve);
        }
    }

    public static class RevitUtils
    {
        public static void SetActiveView(UIDocument uiDoc, View view)
        {
            uiDoc.ActiveView = view;
        }
    }

    /// <summary>
    /// 插件对应的宿主版本(族库按版本分目录)
    /// </summary>
    public static class RevitVersion
    {
        public const string Version = "2020";
    }

    /// <summary>
    /// 族实例的旋转与移动
    /// </summary>
    public class HYRotateFamilyInstance
    {
        /// <summary>
        /// 绕插入点旋转(角度)
        /// </summary>
        public void RotateElem(Document doc, FamilyInstance fi, double degrees)
        {
            // The instance must have a LocationPoint.
            XYZ point = (fi.Location as LocationPoint).Point;
            if (degrees != 0)
            {
                // Converts degrees to radians, so 90 becomes π/2. A zero angle skips the call.
                ElementTransformUtils.RotateElement(doc, fi.Id, Line.CreateBound(point, point + XYZ.BasisZ), degrees * Math.PI / 180);
            }
        }

        public void MoveElem(XYZ vector, FamilyInstance fi)
        {
            // A zero vector skips the move.
            if (!vector.IsAlmostEqualTo(XYZ.Zero))
            {
                ElementTransformUtils.MoveElement(fi.Document, fi.Id, vector);
            }
        }
    }
}
