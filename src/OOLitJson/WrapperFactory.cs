namespace OOLitJson
{
	public delegate IJsonWrapper WrapperFactory();
}
