/*
 * Wraps types the compiler has adjusted from what was written, with DecayedType as the
 * array-or-function-to-pointer case. A parameter written `int a[4]` has OriginalQualType int[4].
 * Its AdjustedQualType and DecayedQualType are `int *`, and its PointeeQualType is int.
 */
using System;
using System.Runtime.CompilerServices;

namespace Clang.Ast
{
    [Type(TypeKind.Decayed)]
    public class DecayedType : AdjustedType
    {
        static DecayedType() => InternalCallRegistrar.EnsureRegistered();

        [MethodImpl (MethodImplOptions.InternalCall)]
        extern QualType GetDecayedType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetPointeeType();

        public QualType DecayedQualType => GetDecayedType ();

        public QualType PointeeQualType => GetPointeeType ();

        internal DecayedType (IntPtr handle) : base (handle)
        {
        }

        /// <summary>
        /// Overrides AdjustedType.Accept, so decayed types reach VisitDecayedType only, not
        /// VisitAdjustedType.
        /// </summary>
        public override void Accept (AstVisitor visitor)
        {
            visitor.VisitDecayedType (this);
        }
    }

    [Type (TypeKind.Adjusted)]
    public class AdjustedType : Type
    {
        static AdjustedType() => InternalCallRegistrar.EnsureRegistered();

        [MethodImpl (MethodImplOptions.InternalCall)]
        extern QualType GetOriginalType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern QualType GetAdjustedType();

        public QualType OriginalQualType => GetOriginalType ();

        public QualType AdjustedQualType => GetAdjustedType ();

        internal AdjustedType (IntPtr handle) : base (handle)
        {
        }

        public override void Accept (AstVisitor visitor)
        {
            visitor.VisitAdjustedType (this);
        }
    }
}
