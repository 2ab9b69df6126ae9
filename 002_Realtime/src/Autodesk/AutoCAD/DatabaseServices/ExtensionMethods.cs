/*
 * Rebuilds the attribute references of every block reference to a block definition so they match
 * its current attribute definitions, and keeps each non-constant attribute's old value by tag.
 * SynchronizeAttributes needs an active top transaction. It collects the definitions with
 * GetAttributes and passes them to ResetAttributes for each reference. For dynamic blocks it
 * repeats this for each anonymous block record, using that record's own definitions.
 */
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
  static public class ExtensionMethods
  {
    /// <summary>
    /// GetAttributes compares against this with exact class equality, so it collects only objects
    /// whose class is AttributeDefinition itself.
    /// </summary>
    static private readonly RXClass attDefClass = RXClass.GetClass(typeof(AttributeDefinition));
    static public void SynchronizeAttributes(this BlockTableRecord target)
    {
      if (target == null)
      {
        throw new ArgumentNullException("target");
      }

      var tr = target.Database.TransactionManager.TopTransaction;
      if (tr == null)
      {
        throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.NoActiveTransactions);
      }

      var atts = target.GetAttributes(tr); // AttributeDefinition(s)

      // Synchronize any block references

      foreach (ObjectId id in target.GetBlockReferenceIds(true, false))
      {
        // get the block reference

        var br = (BlockReference)tr.GetObject(id, OpenMode.ForWrite);
        ResetAttributes(br, atts, tr);
      }

      // Also synchronize attributes within any anonymous blocks

      if (target.IsDynamicBlock)
      {
        target.UpdateAnonymousBlocks();
        foreach (ObjectId id in target.GetAnonymousBlockIds())
        {
          var anonBlockTableRecord =
            (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead);
          atts = anonBlockTableRecord.GetAttributes(tr);
          foreach (ObjectId brId
            in anonBlockTableRecord.GetBlockReferenceIds(true, false))
          {
            var br = (BlockReference)tr.GetObject(brId, OpenMode.ForWrite);
            br.ResetAttributes(atts, tr);
          }
        }
      }
    }

    static private List<AttributeDefinition>
      GetAttributes(this BlockTableRecord target, Transaction tr)
    {
      var result = new List<AttributeDefinition>();
      foreach (ObjectId id in target)
      {
        if (id.ObjectClass == attDefClass)
        {
          var ad = (AttributeDefinition)tr.GetObject(id, OpenMode.ForRead);
          result.Add(ad);
        }
      }
      return result;
    }
    static private void ResetAttributes(
      this BlockReference br,
      List<AttributeDefinition> attDefs,
      Transaction tr)
    {
      var attValues = new Dictionary<string, string>();

      // Loop through and erase the AttributeReferences

      foreach (ObjectId arId in br.AttributeCollection)
      {
        if (!arId.IsErased)
        {
          var ar = (AttributeReference)tr.GetObject(arId, OpenMode.ForWrite);
          // Dictionary.Add throws ArgumentException if one reference holds two live attributes
          // with the same tag; multiline attributes are saved as their MText contents.
          attValues.Add(
            ar.Tag, ar.IsMTextAttribute
              ? ar.MTextAttribute.Contents
              : ar.TextString
          );
          ar.Erase();
        }
      }

      // Append new AttributeReferences

      foreach (AttributeDefinition ad in attDefs)
			{
				AttributeReference ar = new AttributeReference();
				// Copies the definition's properties and places the new attribute using this
				// reference's block transform.
				ar.SetAttributeFromBlock(ad, br.BlockTransform);
				// Constant definitions always take the definition's text; others reuse the saved
				// value for a matching tag, or keep the text copied from the definition when no
				// tag matches.
				if (ad.Constant)
				{
					ar.TextString =
						ad.IsMTextAttributeDefinition
							? ad.MTextAttributeDefinition.Contents
							: ad.TextString;
				}
				else if (attValues.ContainsKey(ar.Tag))
				{
					ar.TextString = attValues[ar.Tag];
				}

				br.AttributeCollection.AppendAttribute(ar);
				// Registers the new attribute with the transaction so it is committed or undone
				// along with it.
				tr.AddNewlyCreatedDBObject(ar, true);
			}
    }
  }
}
