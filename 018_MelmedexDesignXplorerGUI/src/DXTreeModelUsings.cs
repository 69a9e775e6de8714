#region Using directives

using System;
using Melviren.Ariel.Interop.ARWrap;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commons;
using Melmedex.Core.Commons.ObjectModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.EventDispatch;
using Melmedex.Core.HelpManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.SchemaDefinition;
using Melmedex.DesignXplorer.AddinAriel;
using Melmedex.DesignXplorer.Charting;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Commands.WorkbenchQueries;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.DataModel.ProjectSchematic;
using Melmedex.DesignXplorer.DataModel.ResponseSurface;
using Melmedex.DesignXplorer.Images;
using Melmedex.DesignXplorer.MathServices;
using Melmedex.DesignXplorer.Parameters;
using Melmedex.DesignXplorer.ProjectSchematic.DSPointAdd;
using Melmedex.DesignXplorer.Statistics;
using Melmedex.Eai.Interop.JobManager;
using Melmedex.EngDocumentation;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Charts;
using Melmedex.UI.Commands;
using Melmedex.UI.Controls;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Toolkit.Base.Lzo;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.UI.Views.TableModel;
using Melmedex.UI.Workspace;
using Melmedex.Utilities.Events;

#endregion

using APDLFile = Melmedex.DesignXplorer.ProjectSchematic.APDLFile;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.GUI
{
    #region Evaluation Node Type Classes
    #endregion
}
