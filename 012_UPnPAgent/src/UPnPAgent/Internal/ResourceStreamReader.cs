/*
 * Declares the helper whose ReadAll both resource loaders use to read a stream into bytes.
 */
namespace UPnPAgent.Internal
{
	internal sealed class ResourceStreamReader
	{
	}
}
