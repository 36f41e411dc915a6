/*
 * NormalSingleton gives each type one shared instance built by its parameterless constructor.
 */
namespace Singleton
{
    public static class NormalSingleton<T> where T : new()
    {
        public static readonly T Instance = new T();
    }

    public class AbstractService<T>
    {
    }
}
