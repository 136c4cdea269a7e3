/*
 * Two-state flag stored in the TINYINT status columns; 1, Active, is the entity and usage_units
 * default.
 */
namespace TELMEVO.IoT.Data.Core.Entities.Enums;

public enum Status
{
    Inactive = 0,

    Active = 1
}
