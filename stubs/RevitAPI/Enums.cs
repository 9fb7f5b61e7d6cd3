// Stand-in for the CAD host's API: the enumerations the plug-in uses. BuiltInCategory carries the host's
// negative ids, because the plug-in casts numbers such as (BuiltInCategory)(-2008037).
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds only the categories the plug-in uses, while the host's enumeration has far more, so
    /// casting any other id here gives an unnamed value.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Lines = -2000051,
        OST_GenericModel = -2000151,
        OST_Views = -2000279,
        OST_ElectricalEquipment = -2001040,
        OST_ElectricalFixtures = -2001060,
        OST_LightingFixtures = -2001120,
        OST_MechanicalEquipment = -2001140,
        OST_PlumbingFixtures = -2001160,
        OST_RvtLinks = -2001352,
        OST_DetailComponents = -2002000,
        OST_Areas = -2003200,
        OST_DuctCurves = -2008000,
        OST_DuctFitting = -2008010,
        OST_DuctTerminal = -2008013,
        OST_DuctSystem = -2008015,
        OST_DuctAccessory = -2008016,
        OST_FlexDuctCurves = -2008020,
        OST_ElectricalCircuit = -2008037,
        OST_Wire = -2008039,
        OST_PipingSystem = -2008043,
        OST_PipeCurves = -2008044,
        OST_PipeFitting = -2008049,
        OST_FlexPipeCurves = -2008050,
        OST_PipeAccessory = -2008055,
        OST_TelephoneDevices = -2008075,
        OST_NurseCallDevices = -2008077,
        OST_SecurityDevices = -2008079,
        OST_CommunicationDevices = -2008081,
        OST_DataDevices = -2008083,
        OST_FireAlarmDevices = -2008085,
        OST_LightingDevices = -2008087,
        OST_Sprinklers = -2008099,
        OST_PipeInsulations = -2008122,
        OST_DuctInsulations = -2008123,
        OST_DuctLinings = -2008124,
        OST_CableTrayFitting = -2008126,
        OST_ConduitFitting = -2008128,
        OST_CableTray = -2008130,
        OST_Conduit = -2008132,
        OST_TextNotes = -2000300,
    }

    /// <summary>Parameter ids. The ones the plug-in casts from numbers carry the host's ids.</summary>
    public enum BuiltInParameter
    {
        INVALID = -1,
        ELEM_TYPE_PARAM = -1002051,
        ELEM_FAMILY_AND_TYPE_PARAM = -1002052,
        CURVE_ELEM_LENGTH = -1004005,
        INSTANCE_SILL_HEIGHT_PARAM = -1001364,
        VIEW_DISCIPLINE = -1011001,
        TEXT_FONT = -1005410,
        TEXT_SIZE = -1005411,
        TEXT_WIDTH_SCALE = -1005412,
        TEXT_BACKGROUND = -1005413,
        LINE_PEN = -1005414,
        STRUCTURAL_SECTION_AREA = -1001533,
        RBS_CALCULATED_SIZE = -1114113,
        RBS_CURVE_SURFACE_AREA = -1114120,
        RBS_CURVE_LENGTH_PARAM = -1114121,
        RBS_ELECTRICAL_DATA = -1114241,
        RBS_DUCT_SYSTEM_TYPE_PARAM = -1140326,
        RBS_PIPING_SYSTEM_TYPE_PARAM = -1140317,
        RBS_REFERENCE_INSULATION_TYPE = -1140422,
        RBS_REFERENCE_INSULATION_THICKNESS = -1140423,
        RBS_REFERENCE_LINING_TYPE = -1140424,
        RBS_REFERENCE_LINING_THICKNESS = -1140425,
        RBS_ELEC_NUMBER_OF_POLES = -1140001,
        RBS_ELEC_VOLTAGE = -1140002,
        RBS_ELEC_APPARENT_LOAD = -1140003,
        RBS_ELEC_PANEL_TOTALLOAD_PARAM = -1140068,
        RBS_ELEC_CIRCUIT_NAME = -1140089,
        RBS_ELEC_WIRE_CIRCUITS = -1140100,
        RBS_ELEC_PANEL_NUMPHASES_PARAM = -1140147,
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    /// <summary>
    /// Only these eleven view types, numbered 0 to 10 in the order listed; the host's enumeration
    /// has more members and gives them its own numbers.
    /// </summary>
    public enum ViewType
    {
        Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, DraftingView,
        EngineeringPlan, AreaPlan, Section, Detail, PanelSchedule
    }

    /// <summary>
    /// Lacks the host's Pending and Error statuses.
    /// </summary>
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }
}
