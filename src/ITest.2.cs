public interface ITest
{
	void	Log	();
	void	Fuck	();
}
