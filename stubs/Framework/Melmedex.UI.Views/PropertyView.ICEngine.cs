// Stand-in of the host framework (see README): plain working replacement, written from its callers (050's Open File...).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    public partial class PropertyView
    {
        /// <summary>
        /// Shows the properties of the one cell selected in the schematic in the view's grid: a row per [Spec] member of
        /// the entities its template's property query gives (its label, its value as text). Nothing where no such cell is
        /// selected.
        /// </summary>
        public void ShowPropertiesOf(View schematic)
        {
            GridView.Clear();
            GridView.ColumnCount = 2;
            IQueryContext context = CurrentContext.AsQueryContext;
            DataContainerReference container = schematic.GetSingleUISelection<DataContainerReference>();
            ComponentEntity cell = container == null ? null : Melmedex.ProjectSchematic.Schematic.ComponentsOf(context.Project, container).FirstOrDefault();
            ComponentTemplateRecord template;
            if (cell == null || !Melmedex.Core.Framework.Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(Melmedex.ProjectSchematic.Schematic.TemplateName(cell), out template) || template.ComponentPropertyDataQuery == null)
                return;
            IQuery query = (IQuery)Activator.CreateInstance(template.ComponentPropertyDataQuery);
            FieldInfo output = query.GetType().GetFields().First(f => typeof(IOutput).IsAssignableFrom(f.FieldType));
            query.GetType().GetFields().First(f => f.FieldType == typeof(DataContainerReference)).SetValue(query, container);
            output.SetValue(query, Activator.CreateInstance(output.FieldType));
            context.InvokeAsync(query).Wait();
            object entities = ((IOutput)output.GetValue(query)).Value;
            foreach (DataReference entity in entities is DataReference ? new[] { entities } : ((IEnumerable)entities ?? new object[0]))
                foreach (MemberInfo member in TypeSpec.GetSpecMembers(context.Project.GetDataObject(entity).GetType()))
                {
                    int row = GridView.Rows.Count;
                    GridView.Rows.Add();
                    SpecAttribute spec = (SpecAttribute)Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
                    GridView.Cells.SetCell(row, 0, new GridViewTextCell(spec.Label ?? member.Name) { IsReadOnly = true });
                    GridView.Cells.SetCell(row, 1, new GridViewTextCell(Convert.ToString(context.Project.GetProperty(entity, member.Name)) ?? ""));
                }
        }
    }
}
