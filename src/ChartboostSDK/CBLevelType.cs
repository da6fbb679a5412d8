/*
 * Enumerates level categories, numbered from one rather than zero.
 */
namespace ChartboostSDK
{
    public enum CBLevelType
    {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA,
        CHARACTER_LEVEL,
        OTHER_SEQUENTIAL,
        OTHER_NONSEQUENTIAL
    }
}
