/*
 * Exposes a settable integer progress value and a read-only abort flag.
 */
using System;

namespace ELBEREN.CoreStorage {
    public interface IProgress {
        int Progress { get; set; }
        bool Abort { get; }
    }
}
