// ShN is the obfuscated name of ModuleFeature (Pe.cs): a feature an edition allows, also used as the shop's id.
global using ShN = Pe.ModuleFeature;
