// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices) that the decompiled UnityScript scripts call; written from their calls.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        internal const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        internal const BindingFlags AnyStatic = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly;

        // ---- member lookup (exact name, public or not, walking base classes) ----

        internal static MemberInfo FindMember(object target, string name, out object instance)
        {
            if (target == null) throw new NullReferenceException("Late-bound access to '" + name + "' on a null target.");
            Type type = target as Type;
            BindingFlags flags = type != null ? AnyStatic : AnyInstance;
            instance = type != null ? null : target;
            for (Type t = type ?? target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
                PropertyInfo p = t.GetProperty(name, flags, null, null, Type.EmptyTypes, null);
                if (p != null) return p;
            }
            throw new MissingMemberException((type ?? target.GetType()).FullName, name);
        }

        internal static object GetMemberValue(object target, string name)
        {
            object instance;
            MemberInfo m = FindMember(target, name, out instance);
            FieldInfo f = m as FieldInfo;
            return f != null ? f.GetValue(instance) : ((PropertyInfo)m).GetValue(instance, null);
        }

        public static object SetProperty(object target, string name, object value)
        {
            object instance;
            MemberInfo m = FindMember(target, name, out instance);
            FieldInfo f = m as FieldInfo;
            // FieldInfo.SetValue on a boxed struct mutates the box itself, which PropagateValueTypeChanges relies on.
            if (f != null) f.SetValue(instance, Coerce(value, f.FieldType));
            else { PropertyInfo p = (PropertyInfo)m; p.SetValue(instance, Coerce(value, p.PropertyType), null); }
            return value;
        }

        // ---- null / number helpers ----

        internal static bool IsNullish(object o)
        {
            if (o == null) return true;
            UnityEngine.Object u = o as UnityEngine.Object;
            return (object)u != null && !u; // destroyed Unity object counts as null
        }

        internal static bool IsNumeric(object o)
        {
            if (o == null) return false;
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: case TypeCode.Char:
                    return !o.GetType().IsEnum;
            }
            return false;
        }

        internal static bool IsNumericType(Type t)
        {
            if (t.IsEnum) return false;
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: case TypeCode.Char:
                    return true;
            }
            return false;
        }

        static double ToDouble(object o) { return Convert.ToDouble(o, CultureInfo.InvariantCulture); }

        // ---- conversions ----

        /// <summary>Cost of converting value to type: 0 exact/assignable, 1 numeric or operator conversion, -1 impossible.</summary>
        internal static int ConversionCost(object value, Type type)
        {
            if (type.IsByRef) type = type.GetElementType();
            if (value == null) return (!type.IsValueType || Nullable.GetUnderlyingType(type) != null) ? 0 : -1;
            if (type.IsInstanceOfType(value)) return value.GetType() == type ? 0 : 1;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (IsNumericType(target) && (IsNumeric(value) || value is Enum)) return 2;
            if (target.IsEnum && IsNumeric(value)) return 2;
            if (FindConversionOperator(value.GetType(), target) != null) return 3;
            return -1;
        }

        static MethodInfo FindConversionOperator(Type from, Type to)
        {
            foreach (Type owner in new[] { from, to })
                foreach (MethodInfo mi in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    if ((mi.Name == "op_Implicit" || mi.Name == "op_Explicit") && mi.ReturnType == to)
                    {
                        ParameterInfo[] ps = mi.GetParameters();
                        if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from)) return mi;
                    }
            return null;
        }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType == null) return value;
            if (toType.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(toType) ?? toType;
            if (target == typeof(bool)) return ToBool(value);
            if (target == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target.IsEnum && (IsNumeric(value) || value is string))
                return value is string s ? Enum.Parse(target, s) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (IsNumericType(target) && (IsNumeric(value) || value is Enum || value is bool))
            {
                if (value is Enum) value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                if (value is bool b) value = b ? 1 : 0;
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            MethodInfo op = FindConversionOperator(value.GetType(), target);
            if (op != null) return op.Invoke(null, new[] { value });
            throw new InvalidCastException("Cannot cast from '" + value.GetType().FullName + "' to '" + toType.FullName + "'.");
        }

        public static bool ToBool(object value)
        {
            if (IsNullish(value)) return false;
            if (value is bool b) return b;
            if (IsNumeric(value)) return ToDouble(value) != 0.0;
            return true;
        }

        public static bool UnboxBoolean(object value)
        {
            return value is bool b ? b : ToBool(value);
        }

        public static float UnboxSingle(object value)
        {
            if (value is float f) return f;
            if (value is bool b) return b ? 1f : 0f;
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        // ---- operators ----

        public static bool EqualityOperator(object lhs, object rhs)
        {
            bool ln = IsNullish(lhs), rn = IsNullish(rhs);
            if (ln || rn) return ln && rn;
            if (IsNumeric(lhs) && IsNumeric(rhs))
            {
                if (lhs is decimal || rhs is decimal)
                    return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
                return ToDouble(lhs) == ToDouble(rhs);
            }
            return lhs.Equals(rhs);
        }

        static string Str(object o) { return o == null ? string.Empty : Convert.ToString(o, CultureInfo.InvariantCulture); }

        public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
        public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, Str(rhs)); }
        public static string op_Addition(object lhs, string rhs) { return string.Concat(Str(lhs), rhs); }
        public static object op_Addition(object lhs, object rhs)
        {
            if (lhs is string || rhs is string) return string.Concat(Str(lhs), Str(rhs));
            return InvokeBinaryOperator("op_Addition", lhs, rhs);
        }

        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName == "op_Addition" && (lhs is string || rhs is string))
                return string.Concat(Str(lhs), Str(rhs));
            if (operatorName == "op_Equality") return EqualityOperator(lhs, rhs);
            if (operatorName == "op_Inequality") return !EqualityOperator(lhs, rhs);
            if (IsNumeric(lhs) && IsNumeric(rhs))
                return NumericOperator(operatorName, lhs, rhs);

            // User-defined operator on either operand type (e.g. Vector3 * float).
            MethodInfo best = null; int bestCost = int.MaxValue;
            foreach (object side in new[] { lhs, rhs })
            {
                if (side == null) continue;
                foreach (MethodInfo mi in side.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if (mi.Name != operatorName) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length != 2) continue;
                    int c1 = ConversionCost(lhs, ps[0].ParameterType), c2 = ConversionCost(rhs, ps[1].ParameterType);
                    if (c1 < 0 || c2 < 0 || c1 + c2 >= bestCost) continue;
                    best = mi; bestCost = c1 + c2;
                }
            }
            if (best == null)
                throw new InvalidOperationException("Operator '" + operatorName + "' is not defined for '" +
                    (lhs == null ? "null" : lhs.GetType().FullName) + "' and '" + (rhs == null ? "null" : rhs.GetType().FullName) + "'.");
            ParameterInfo[] bp = best.GetParameters();
            return best.Invoke(null, new[] { Coerce(lhs, bp[0].ParameterType), Coerce(rhs, bp[1].ParameterType) });
        }

        static object NumericOperator(string op, object lhs, object rhs)
        {
            // Promotion: double if either is double/decimal, float if either is float, long if either is 64-bit, else int.
            bool isDouble = lhs is double || rhs is double || lhs is decimal || rhs is decimal;
            bool isFloat = !isDouble && (lhs is float || rhs is float);
            bool isLong = !isDouble && !isFloat && (lhs is long || rhs is long || lhs is ulong || rhs is ulong || lhs is uint || rhs is uint);
            if (isDouble || isFloat)
            {
                double a = ToDouble(lhs), b = ToDouble(rhs);
                if (isFloat) { a = (float)a; b = (float)b; }
                double r;
                switch (op)
                {
                    case "op_Addition": r = a + b; break;
                    case "op_Subtraction": r = a - b; break;
                    case "op_Multiply": r = a * b; break;
                    case "op_Division": r = a / b; break;
                    default: return Compare(op, a.CompareTo(b), double.IsNaN(a) || double.IsNaN(b));
                }
                return isFloat ? (object)(float)r : r;
            }
            long x = Convert.ToInt64(lhs, CultureInfo.InvariantCulture), y = Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
            long q;
            switch (op)
            {
                case "op_Addition": q = x + y; break;
                case "op_Subtraction": q = x - y; break;
                case "op_Multiply": q = x * y; break;
                case "op_Division": q = x / y; break;
                default: return Compare(op, x.CompareTo(y), false);
            }
            return isLong ? (object)q : (int)q;
        }

        static object Compare(string op, int cmp, bool nan)
        {
            switch (op)
            {
                case "op_GreaterThan": return !nan && cmp > 0;
                case "op_LessThan": return !nan && cmp < 0;
                case "op_GreaterThanOrEqual": return !nan && cmp >= 0;
                case "op_LessThanOrEqual": return !nan && cmp <= 0;
            }
            // Two numbers reach this throw for any operator name other than addition, subtraction,
            // multiplication, division and the four orderings, so op_Modulus on numbers fails in
            // this stub, unlike the Boo runtime, which computes it.
            throw new InvalidOperationException("Operator '" + op + "' is not defined for numbers.");
        }
    }
}
