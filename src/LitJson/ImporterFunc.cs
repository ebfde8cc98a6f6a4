/*
 * Untyped importer callback mapping one object input to an object.
 */
namespace LitJson
{
	internal delegate object ImporterFunc(object input);
}
