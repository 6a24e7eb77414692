/*
 * Gives each type T one shared instance, built with its parameterless constructor.
 */
namespace NewMem.DAL
{
    /// <summary>
    /// 每个DAL类一个共享实例
    /// </summary>
    public static class DALFactory<T> where T : new()
    {
        public static readonly T Instance = new T();
    }
}
