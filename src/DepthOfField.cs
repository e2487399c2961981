/// <summary>
/// Two depth-of-field enums: which planes it covers, and three resolution levels.
/// </summary>
public enum DofQualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2
}

public enum DofResolution
{
	High = 2,
	Medium = 3,
	Low = 4
}
