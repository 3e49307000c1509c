namespace Welvetro.MSystemHlp
{
    public delegate void GenericEventHandler<T>(T e);
}
