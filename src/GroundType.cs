/// <summary>
/// Ground surface kinds; None is 0, so every default-initialised value is None.
/// </summary>
public enum GroundType {None, NotAssigned, Undefined, TeeBox, Fairway, Rough, Green, Sand, Forest}
