#pragma warning disable 1591

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void InitiateSessionCompletedEventHandler(object sender, InitiateSessionCompletedEventArgs e);

#pragma warning restore 1591
