/// <summary>
/// MonoBehaviour单例，即Common.MonoSingleton；子类可重写Awake与OnDestroy（TF_Singleton的MonoBehaviour版）
/// </summary>
public class TF_MonoSingleton<T> : Common.MonoSingleton<T> where T : TF_MonoSingleton<T>
{
    protected new virtual void Awake()
    {
        base.Awake();
    }

    protected virtual void OnDestroy()
    {
    }
}
