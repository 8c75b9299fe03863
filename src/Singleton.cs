using System;

/// <summary>
/// Lazily created process-wide instance; T needs a public parameterless constructor.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                // 避免T为值类型 property of type T cannot be used because parameterless constructor 'T()' must be exposed for it to be possible to infer the type.【参考：http://stackoverflow.com/questions/15759973/why-methods-with-generic-return-types-are-reported-by-resharper-as-possibly-cau】
                T t = default(T);
                // For a reference type default(T) is null, so an instance is created; for a value
                // type the default value is kept.
                m_instance = t != null ? default(T) : Activator.CreateInstance<T>();
            }

            return m_instance;
        }
    }
}
