// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.DataExtraction (extracts nothing, gives an empty table).
using System;
using System.Collections.Generic;
using System.Data;

namespace Autodesk.AutoCAD.DataExtraction
{
  [Flags]
  public enum ExtractFlags { None = 0, Nested = 1, XrefDependent = 2, ModelSpaceOnly = 4, IncludeAllModelSpace = 8 }

  public interface IDxFileReference { string FilePath { get; } }
  public class DxFileReference : IDxFileReference
  {
    public DxFileReference(string path, string filePath) { FilePath = filePath; }
    public string FilePath { get; }
  }

  public interface IDxPropertyDescriptor { string GlobalName { get; } }
  public interface IDxTypeDescriptor
  {
    string GlobalName { get; }
    IEnumerable<IDxPropertyDescriptor> Properties { get; }
  }

  public interface IDxDrawingList { void AddFile(IDxFileReference file); }
  public class DxDrawingList : IDxDrawingList
  {
    public List<IDxFileReference> Files { get; } = new List<IDxFileReference>();
    public void AddFile(IDxFileReference file) => Files.Add(file);
  }

  public interface IDxExtractionSettings
  {
    IDxDrawingDataExtractor DrawingDataExtractor { get; }
    ExtractFlags ExtractFlags { get; set; }
    IDxDrawingList DrawingList { get; }
    void SetSelectedTypesAndProperties(List<IDxTypeDescriptor> types, List<string> selectedTypes, List<string> selectedProperties);
  }

  public interface IDxDrawingDataExtractor
  {
    IDxExtractionSettings Settings { get; }
    List<IDxTypeDescriptor> DiscoveredTypesAndProperties { get; }
    DataTable ExtractedData { get; }
    void DiscoverTypesAndProperties(string path);
    void ExtractData(string path);
  }

  public class DxExtractionSettings : IDxExtractionSettings, IDxDrawingDataExtractor
  {
    public IDxDrawingDataExtractor DrawingDataExtractor => this;
    public IDxExtractionSettings Settings => this;
    public ExtractFlags ExtractFlags { get; set; }
    public IDxDrawingList DrawingList { get; } = new DxDrawingList();
    public List<IDxTypeDescriptor> DiscoveredTypesAndProperties { get; } = new List<IDxTypeDescriptor>();
    public DataTable ExtractedData { get; } = new DataTable("Extraction");
    /// <summary>
    /// Does nothing here, so selections have no effect on extraction.
    /// </summary>
    public void SetSelectedTypesAndProperties(List<IDxTypeDescriptor> types, List<string> selectedTypes, List<string> selectedProperties) { }
    /// <summary>
    /// Leaves DiscoveredTypesAndProperties empty, where AutoCAD fills it with the types and
    /// properties found in the drawings, so code that picks types from this list finds none.
    /// </summary>
    public void DiscoverTypesAndProperties(string path) { }
    public void ExtractData(string path) { }
  }
}
