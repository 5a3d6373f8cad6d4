/// <summary>
/// A one-method contract: an implementer receives a value of type T through UpdateListener.
/// </summary>
public interface csListener<T>
{
  void UpdateListener(T _argument);
}
