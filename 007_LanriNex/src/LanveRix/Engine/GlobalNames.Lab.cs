// The attribute-label set and its label under the engine's names (see GlobalNames.cs).
global using DatLabelOperations = CoreSYS2.LabNode;
global using DatLabel = CoreSYS2.DatLab;
