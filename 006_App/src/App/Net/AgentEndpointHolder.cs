/*
 * Holds the agent's service endpoint as a Uri. The ServiceUri setter takes a Uri as is, or parses
 * a non-empty string into one, and reports every other input through jy.
 */
using System;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Agents.INetAvailability;

namespace App.Net
{
	internal sealed partial class AgentEndpointHolder :  IInpixStateHandler
	{
		internal object ServiceUri
		{
			get
			{
				return jp;
			}
			set
			{
				// The type checks and the write to jp run under the jq lock, but the getter reads
				// jp without taking it.
				lock (jq)
				{
					if (value != null)
					{
						if (value is global::System.Uri)
						{
							jp = value as global::System.Uri;
						}
						else if (value is string)
						{
							if (!global::System.String.IsNullOrEmpty(value as string))
							{
								try
								{
									// If the string fails to parse, jp keeps its previous value
									// and the exception text is only reported.
									jp = new Uri((value as string));
								}
								catch (global::System.ArgumentException ex)
								{
									jy(g.cn(15220) + ex.@ToString());
								}
								catch (global::System.UriFormatException ex)
								{
									jy(g.cn(15220) + (ex.@ToString()));
								}
							}
							else
							{
								jy(g.cn(15323));
							}
						}
						else
						{
							jy(g.cn(15430) + (this.ServiceUri.@ToString()));
						}
					}
					else
					{
						jy(g.cn(15562) + (this.ServiceUri.@ToString()));
					}
				}
			}
		}
	}
}
