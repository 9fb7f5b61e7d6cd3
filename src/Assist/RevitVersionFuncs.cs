/*
 * Two small Revit helpers: one renames a view in place, and the other copies a wire's vertices
 * into a new list.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace Assist
{
    public static class RevitVersionFuncs
    {
        public static void SetViewName(ref View view, string name)
        {
            view.Name = name;
        }

        /// <summary>
        /// 导线的顶点
        /// </summary>
        public static List<XYZ> getWireVertexs(Wire wire)
        {
            List<XYZ> vertexs = new List<XYZ>();
            // Indices run from 0 to NumberOfVertices - 1, so the list keeps the wire's own vertex
            // order.
            for (int i = 0; i < wire.NumberOfVertices; i++)
            {
                vertexs.Add(wire.GetVertex(i));
            }
            return vertexs;
        }
    }
}
