namespace FENLENOR.WANDevice.WANDSLDiagnostics
{
    /// <summary>
    /// The out-arguments of the action GetLoopDiagnosticsState.
    /// </summary>
    public sealed class GetLoopDiagnosticsStateResponse
    {
        public string NewLoopDiagnosticsState { get; set; }
    }
}
