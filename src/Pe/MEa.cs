// MEa is the obfuscated name of FloatPoint (a point in float units: RotatedRect's centre and corners).
global using MEa = Pe.FloatPoint;
