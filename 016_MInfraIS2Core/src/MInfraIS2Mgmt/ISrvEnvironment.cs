/*
 * Exposes three read-only path strings: the executable, data root and configuration paths.
 */
using System;

namespace MInfraIS2Mgmt
{
    public interface ISrvEnvironment
    {
        String ExePath { get; }
        String DataRootPath { get; }
        String ConfigurationPath { get; }
    }
}
