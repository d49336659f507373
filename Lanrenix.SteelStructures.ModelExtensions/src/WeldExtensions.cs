/*
 * Builds a new Weld carrying another weld's settings, and lists the parts a weld joins.
 */
using System.Collections.Generic;
using Tekla.Structures.Model;

namespace Lanrenix.SteelStructures.ModelExtensions
{
    public static class WeldExtensions
    {
        /// <summary>
        /// Copies the symbol settings above and below the reference line, then the electrode,
        /// process, inspection and shop or around flags. MainObject and SecondaryObject are not set
        /// on the copy, and it is not inserted; the caller must assign both objects.
        /// </summary>
        public static Weld GetCopy(this Weld weld)
        {
            Weld new_weld = new Weld()
            {
                TypeAbove = weld.TypeAbove,
                SizeAbove = weld.SizeAbove,
                AngleAbove = weld.AngleAbove,
                RootFaceAbove = weld.RootFaceAbove,
                ContourAbove = weld.ContourAbove,
                EffectiveThroatAbove = weld.EffectiveThroatAbove,
                IncrementAmountAbove = weld.IncrementAmountAbove,
                PitchAbove = weld.PitchAbove,
                PrefixAboveLine = weld.PrefixAboveLine,
                LengthAbove = weld.LengthAbove,
                FinishAbove = weld.FinishAbove,
                Placement = weld.Placement,
                RootOpeningAbove = weld.RootOpeningAbove,

                TypeBelow = weld.TypeBelow,
                SizeBelow = weld.SizeBelow,
                AngleBelow = weld.AngleBelow,
                RootFaceBelow = weld.RootFaceBelow,
                ContourBelow = weld.ContourBelow,
                EffectiveThroatBelow = weld.EffectiveThroatBelow,
                IncrementAmountBelow = weld.IncrementAmountBelow,
                PitchBelow = weld.PitchBelow,
                FinishBelow = weld.FinishBelow,
                LengthBelow = weld.LengthBelow,
                PrefixBelowLine = weld.PrefixBelowLine,
                RootOpeningBelow = weld.RootOpeningBelow,

                WeldNumberPrefix = weld.WeldNumberPrefix,
                ElectrodeClassification = weld.ElectrodeClassification,
                ElectrodeCoefficient = weld.ElectrodeCoefficient,
                ElectrodeStrength = weld.ElectrodeStrength,
                ReferenceText = weld.ReferenceText,
                ProcessType = weld.ProcessType,
                Preparation = weld.Preparation,
                Position = weld.Position,
                IntermittentType = weld.IntermittentType,
                NDTInspection = weld.NDTInspection,
                Direction = weld.Direction,

                AroundWeld = weld.AroundWeld,
                ShopWeld = weld.ShopWeld
            };
            return new_weld;
        }
        /// <summary>
        /// Lazily yields the main object and then the secondary object, each only when it is a
        /// Part, so a weld gives zero to two results.
        /// </summary>
        public static IEnumerable<Part> GetParts(this BaseWeld weld)
        {
            if (weld.MainObject is Part main_part)
            {
                yield return main_part;
            }
            if (weld.SecondaryObject is Part secondary_part)
            {
                yield return secondary_part;
            }
        }
    }
}
