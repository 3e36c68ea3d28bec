// bhM is the obfuscated name of ILicensedModule (Pe.cs): a product edition (Vha, sh2, wht, HhK, RhW, Mhx, DhG) with
// its name, article number and licence and the functions it allows; QvxApp.ActualVersion is the edition in force.
// The interface carries the member names its implementations and callers use.
global using bhM = Pe.ILicensedModule;
