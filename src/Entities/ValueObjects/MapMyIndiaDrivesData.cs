/*
 * Shapes of a drive summary payload: a wrapper holds an optional list of per-device drive records,
 * and each record splits into location and timing, movement totals and driving-behaviour counts.
 * The classes hold data only. Their non-nullable references start as null!, so deserialisation or
 * the caller must fill them before use.
 */
namespace TELMEVO.IoT.Data.Core.Entities.ValueObjects;

public class MapMyIndiaDrivesData
{
    /// <summary>
    /// May be null as well as empty, so consumers must check it before iterating.
    /// </summary>
    public List<MapMyIndiaDriveRecord>? Data { get; set; }
}

public class MapMyIndiaDriveRecord
{
    /// <summary>
    /// A long here, while the device id columns in the entity tables are int.
    /// </summary>
    public long DeviceId { get; set; }

    public MapMyIndiaDriveLocation Location { get; set; } = null!;

    public MapMyIndiaDriveMovement Movement { get; set; } = null!;
    
    public MapMyIndiaDrivingBehaviourCount DrivingBehaviourCount { get; set; } = null!;
}

public class MapMyIndiaDriveLocation
{
    public string StartAddress { get; set; } = null!;
    
    public string EndAddress { get; set; } = null!;
    
    public long StartTimestamp { get; set; }
    
    public long EndTimestamp { get; set; }
    
    public decimal AvgSpeed { get; set; }
    
    public decimal StartLat { get; set; }
    
    public decimal StartLon { get; set; }
    
    public decimal Endlat { get; set; }
    
    public decimal EndLon { get; set; }
}

public class MapMyIndiaDriveMovement
{
    public int Duration { get; set; }
    
    public decimal Distance { get; set; }
    
    public int IdleTime { get; set; }
    
    public int MovementTime { get; set; }
    
    public int StoppageTime { get; set; }
}

public class MapMyIndiaDrivingBehaviourCount
{
    public int HaCount { get; set; }
    
    public int HbCount { get; set; }
    
    public int HcCount { get; set; }
}
