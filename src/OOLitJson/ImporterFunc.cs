namespace OOLitJson
{
	internal delegate object ImporterFunc(object input);
}
