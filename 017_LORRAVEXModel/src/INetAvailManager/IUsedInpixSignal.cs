/*
 * Last program-use timestamp plus a send call taking a URI and category and returning a bool.
 */
using System;

namespace LORRAVEX.Model.INetAvailManager {
  public interface IUsedInpixSignal {
		DateTime LastProgramUsedInPix { get; set; }
		bool SendNow(String uri, String category); 
  }
}
