/*
 * Holds an ordered chain of member names, root first, and walks it by reflection against a model:
 * GetMemberValue reads through the chain, SetValue writes the last member, and GetMemberInfo and
 * GetMemberInfoType resolve the final member or its type from declared types without reading
 * values. Each step looks for a public property, then a public field, then a property or field on
 * one of the type's interfaces, and throws InvalidOperationException when none matches.
 * GetPropertyPathFromExpression builds the chain from a lambda such as c => c.Supplier.Name, and
 * ToString renders it as ".Supplier.Name".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// Inherits List&lt;string&gt;, so names are added and ordered with ordinary list methods; an
    /// empty path makes GetMemberValue return the model, GetMemberInfo return null,
    /// GetMemberInfoType return the model's type, and SetValue write nothing.
    /// </summary>
    public class PropertyPath : List<string>
    {
        /// <summary>
        /// Gets the last fetched value of the model's property where this property path leads to.
        /// It can be null if one of the properties delivers null.
        /// If the property/field is not found on an class an interface lookup is performed.
        /// </summary>
        /// <param name="model">Model to use for the retrieval</param>
        /// <returns>Returns the found value</returns>
        public object GetMemberValue(object model)
        {
            // actModel is the object the next member is read from and value the latest result;
            // both start at model, so an empty path returns model itself.
            object actModel = model;
            object value = model;

            foreach (string member in this)
            {
                // Lookup uses the runtime type of the current object, so members declared only on
                // a derived class are still found, unlike in GetMemberInfo.
                PropertyInfo prop = actModel.GetType().GetProperty(member);
                if (prop != null)
                {
                    value = prop.GetValue(actModel);
                    actModel = value;
                }
                else
                {
                    FieldInfo field = actModel.GetType().GetField(member);
                    if (field != null)
                    {
                        value = field.GetValue(actModel);
                        actModel = value;
                    }
                    else
                    {
                        // The interface pass catches members that GetProperty and GetField on the
                        // class miss, such as explicitly implemented interface properties; the
                        // first interface in GetInterfaces order that has the name wins.
                        bool wasFound = false;
                        Type type = actModel.GetType();
                        Type[] interfaces = type.GetInterfaces();
                        foreach (Type interfaceType in interfaces)
                        {
                            prop = interfaceType.GetProperty(member);
                            if (prop != null)
                            {
                                value = prop.GetValue(actModel);
                                actModel = value;
                                wasFound = true;
                                break;
                            }
                            else
                            {
                                field = interfaceType.GetField(member);
                                if (field != null)
                                {
                                    value = field.GetValue(actModel);
                                    actModel = value;
                                    wasFound = true;
                                    break;
                                }
                            }
                        }

                        if (!wasFound)
                        {
                            throw new InvalidOperationException(string.Format("Property {0} not found on {1}", member, actModel));
                        }
                    }
                }

                // A null anywhere in the chain ends the walk with null, so for A.B.C with A null
                // the result is null rather than an exception from the next GetType call.
                if (actModel == null)
                {
                    return null;
                }
            }

            return value;
        }

        /// <summary>
        /// Walks declared member types instead of values, so null members on the model do not
        /// matter; returns the PropertyInfo or FieldInfo of the last name.
        /// </summary>
        public MemberInfo GetMemberInfo(object model)
        {
            Type type = model.GetType();
            MemberInfo member = null;

            foreach (string property in this)
            {
                PropertyInfo prop = type.GetProperty(property);
                if (prop != null)
                {
                    member = prop;
                    // Continues from the declared PropertyType, so a member that exists only on
                    // the runtime subtype of this property's value is not found.
                    type = prop.PropertyType;
                }
                else
                {
                    FieldInfo field = type.GetField(property);
                    if (field != null)
                    {
                        member = field;
                        type = field.FieldType;
                    }
                    else
                    {
                        bool wasFound = false;
                        // When type is an interface, GetProperty does not search its base
                        // interfaces, so this loop is what finds members inherited from them.
                        Type[] interfaces = type.GetInterfaces();
                        foreach (Type interfaceType in interfaces)
                        {
                            prop = interfaceType.GetProperty(property);
                            if (prop != null)
                            {
                                member = prop;
                                type = prop.PropertyType;
                                wasFound = true;
                                break;
                            }
                            else
                            {
                                field = interfaceType.GetField(property);
                                if (field != null)
                                {
                                    member = field;
                                    type = field.FieldType;
                                    wasFound = true;
                                    break;
                                }
                            }
                        }

                        if (!wasFound)
                        {
                            throw new InvalidOperationException(string.Format("Property {0} not found on {1}", property, type));
                        }
                    }
                }
            }

            return member;
        }

        /// <summary>
        /// Same walk as GetMemberInfo, keeping only the declared type of each step.
        /// </summary>
        public Type GetMemberInfoType(object model)
        {
            Type type = model.GetType();

            foreach (string property in this)
            {
                PropertyInfo prop = type.GetProperty(property);
                if (prop != null)
                {
                    type = prop.PropertyType;
                }
                else
                {
                    FieldInfo field = type.GetField(property);
                    if (field != null)
                    {
                        type = field.FieldType;
                    }
                    else
                    {
                        bool wasFound = false;
                        Type[] interfaces = type.GetInterfaces();
                        foreach (Type interfaceType in interfaces)
                        {
                            prop = interfaceType.GetProperty(property);
                            if (prop != null)
                            {
                                type = prop.PropertyType;
                                wasFound = true;
                                break;
                            }
                            else
                            {
                                field = interfaceType.GetField(property);
                                if (field != null)
                                {
                                    type = field.FieldType;
                                    wasFound = true;
                                    break;
                                }
                            }
                        }

                        if (!wasFound)
                        {
                            throw new InvalidOperationException(string.Format("Property {0} not found on {1}", property, type));
                        }
                    }
                }
            }

            return type;
        }

        /// <summary>
        /// Walks the path like GetMemberValue, recording at each step the object being read
        /// (owners) and the member that produced it from its parent (ownerMembers), then assigns
        /// value to the last member on the last owner.
        /// </summary>
        public void SetValue(object model, object value)
        {
            object actModel = model;
            object lastFoundValue = model;
            MemberInfo lastFoundProperty = null;
            List<object> owners = new List<object>();
            List<MemberInfo> ownerMembers = new List<MemberInfo>();

            foreach (string member in this)
            {
                // actModel ends as the owner of the last member, since it is set at the start of
                // each step and not after the final read.
                actModel = lastFoundValue;
                owners.Add(actModel);
                // ownerMembers[i] is the member of owners[i - 1] that yielded owners[i]; the
                // root's entry is null.
                ownerMembers.Add(lastFoundProperty);

                // Every member before the last must be non-null on the model, since the next step
                // calls GetType on it.
                PropertyInfo prop = actModel.GetType().GetProperty(member);
                if (prop != null)
                {
                    lastFoundProperty = prop;
                    lastFoundValue = prop.GetValue(actModel);
                }
                else
                {
                    FieldInfo field = actModel.GetType().GetField(member);
                    if (field != null)
                    {
                        lastFoundProperty = field;
                        lastFoundValue = field.GetValue(actModel);
                    }
                    else
                    {
                        bool wasFound = false;
                        Type type = actModel.GetType();
                        Type[] interfaces = type.GetInterfaces();
                        foreach (Type interfaceType in interfaces)
                        {
                            prop = interfaceType.GetProperty(member);
                            if (prop != null)
                            {
                                lastFoundProperty = prop;
                                lastFoundValue = prop.GetValue(actModel);
                                wasFound = true;
                                break;
                            }
                            else
                            {
                                field = interfaceType.GetField(member);
                                if (field != null)
                                {
                                    lastFoundProperty = field;
                                    lastFoundValue = field.GetValue(actModel);
                                    wasFound = true;
                                    break;
                                }
                            }
                        }

                        if (!wasFound)
                        {
                            throw new InvalidOperationException(string.Format("Property {0} not found on {1}", member, actModel));
                        }
                    }
                }
            }


            // With an empty path lastFoundProperty stays null and neither branch writes anything.
            PropertyInfo propVal = lastFoundProperty as PropertyInfo;
            if (propVal !=null)
            {
                // For a value-type owner this writes into a boxed copy, which is stored back
                // into its owners below.
                propVal.SetValue(actModel, value);
            }
            else
            {
                FieldInfo fieldVal = lastFoundProperty as FieldInfo;
                if (fieldVal != null)
                {
                    fieldVal.SetValue(actModel, value);
                }
            }

            // Reflection reads structs as boxed copies, so a change inside one must be copied back
            // into its parent; for model.Position.X with Position a struct, owners is [model,
            // boxed Position], X is set on the box, then i = 1 writes the box back through the
            // Position member into model. The loop stops at the first null or reference-type
            // owner, whose changes already reach its parent.
            for (int i = owners.Count - 1; i > 0 && owners[i] != null && owners[i].GetType().IsValueType; i--)
            {
                WriteMember(ownerMembers[i], owners[i - 1], owners[i]);
            }
        }

        /// <summary>
        /// Assigns memberValue through member on owner; any member that is not a PropertyInfo is
        /// treated as a FieldInfo.
        /// </summary>
        private static void WriteMember(MemberInfo member, object owner, object memberValue)
        {
            PropertyInfo prop = member as PropertyInfo;
            if (prop != null)
            {
                prop.SetValue(owner, memberValue);
            }
            else
            {
                ((FieldInfo)member).SetValue(owner, memberValue);
            }
        }

        public override string ToString()
        {
            return "." + string.Join(".", this);
        }

        /// <summary>
        /// Creates a property path out of a given lambda expression.
        /// For example c => c.Supplier.Name delivers the members Supplier and Name.
        /// </summary>
        /// <typeparam name="X">Root object type of the expression</typeparam>
        /// <typeparam name="Y">Type the expression returns</typeparam>
        /// <param name="modelPropertyExpression">Member access expression to convert</param>
        /// <returns>Property path with the member names from root to leaf</returns>
        public static PropertyPath GetPropertyPathFromExpression<X, Y>(Expression<Func<X, Y>> modelPropertyExpression)
        {
            PropertyPath path = new PropertyPath();

            // Walks from the leaf member back toward the lambda parameter, so names are collected
            // leaf first and reversed at the end; for c => c.Supplier.Name the loop adds Name,
            // then Supplier, reaches parameter c, and the result becomes [Supplier, Name].
            Expression expression = modelPropertyExpression.Body;
            while (expression.NodeType != ExpressionType.Parameter)
            {
                switch (expression.NodeType)
                {
                    // Convert nodes appear when the member's type is cast to Y, such as an int
                    // property in an Expression<Func<X, object>>; they are unwrapped and add no
                    // name.
                    case ExpressionType.Convert:
                        {
                            UnaryExpression unExpr = (UnaryExpression)expression;
                            expression = unExpr.Operand;
                            break;
                        }

                    case ExpressionType.MemberAccess:
                        {
                            MemberExpression memberExpression = (MemberExpression)expression;
                            if (memberExpression.Member.MemberType != MemberTypes.Property &&
                                memberExpression.Member.MemberType != MemberTypes.Field)
                            {
                                throw new InvalidOperationException(
                                    "The member '" + memberExpression.Member.Name + "' is a " +
                                    memberExpression.Member.MemberType.ToString() + " but a Property or Field is expected.");
                            }

                            // Only the name is kept, not the declaring type, so later lookups
                            // resolve it again on whatever object or type they meet.
                            path.Add(memberExpression.Member.Name);
                            expression = memberExpression.Expression;
                            break;
                        }

                    // Any other node, such as a method call, an array index or a root that is not
                    // the lambda's parameter, ends the conversion with an exception.
                    default:
                        throw new InvalidOperationException("The expression NodeType '" + expression.NodeType.ToString() + "' is not supported, expected MemberAccess, Convert, or Call.");
                }

            }

            path.Reverse();
            return path;

        }
    }
}
