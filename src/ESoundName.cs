/// <summary>
/// Sound names numbered from zero, ui_Lottery 0 to ui_CommonButton 2.
/// </summary>
public enum ESoundName
{
	ui_Lottery,
	ui_TitleStart,
	ui_CommonButton,
}
