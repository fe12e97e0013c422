namespace Calnotor.Common;

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

// ReSharper disable once ClassTooBig
/// <summary>
/// Functions that build Delegates using the Expression classes.
/// Used to create fast methods at runtime and avoid using reflection methods like ConstructorInfo.Invoke.
/// </summary>
public static class ExpressionBuilders
{
    /// <summary>
    /// Compiles an expression to create an instance of the given type 
    /// </summary>
    /// <example>
    /// var NewCustomer = GetObjectCreator&lt;Customer&gt;(typeof(Customer));
    /// Customer cust = NewCustomer();
    /// </example>
    public static Func<T> GetObjectCreator<T>(Type objectType)
    {
        // This finds the public parameterless constructor only. A type without one makes this
        // method return null rather than throw.
        ConstructorInfo constructor = objectType.GetConstructor(Array<Type>.Empty);

        if (constructor != null)
            return Expression.Lambda<Func<T>>(Expression.New(constructor)).Compile();

        return null;
    }

    /// <summary>
    /// Compiles an expression to create an instance of the given type
    /// </summary>
    /// <example>
    /// var NewCustomer = GetObjectCreator&lt;Int, Customer&gt;(typeof(Customer));
    /// Customer cust = NewCustomer(10);
    /// </example>
    public static Func<T1, TResult> GetObjectCreator<T1, TResult>(Type objectType)
    {
        // The constructor must take exactly T1. If none matches, the method returns null.
        ConstructorInfo constructor = objectType.GetConstructor(new Type[] { typeof(T1) });

        if (constructor != null)
        {
            ParameterExpression parameter1 = Expression.Parameter(typeof(T1));
            return Expression.Lambda<Func<T1, TResult>>(Expression.New(constructor, parameter1), parameter1).Compile();
        }

        return null;
    }

    /// <summary>
    /// Compiles an expression to create an instance of the given type
    /// </summary>
    /// <example>
    /// var NewCustomer = GetObjectCreator&lt;Int, Int, Customer&gt;(typeof(Customer));
    /// Customer cust = NewCustomer(10, 20);
    /// </example>
    public static Func<T1, T2, TResult> GetObjectCreator<T1, T2, TResult>(Type objectType)
    {
        ConstructorInfo constructor = objectType.GetConstructor(new Type[] { typeof(T1), typeof(T2) });

        if (constructor != null)
        {
            ParameterExpression parameter1 = Expression.Parameter(typeof(T1));
            ParameterExpression parameter2 = Expression.Parameter(typeof(T2));
            return
                Expression.Lambda<Func<T1, T2, TResult>>(Expression.New(constructor, parameter1, parameter2),
                    parameter1, parameter2).Compile();
        }

        return null;
    }

    /// <summary>
    /// Compiles an expression to create an instance of the given type
    /// </summary>
    /// <example>
    /// var NewCustomer = GetObjectCreator&lt;Int, Int, Int, Customer&gt;(typeof(Customer));
    /// Customer cust = NewCustomer(10, 20, 30);
    /// </example>
    public static Func<T1, T2, T3, TResult> GetObjectCreator<T1, T2, T3, TResult>(Type objectType)
    {
        ConstructorInfo constructor = objectType.GetConstructor(new Type[] { typeof(T1), typeof(T2), typeof(T3) });

        if (constructor != null)
        {
            ParameterExpression parameter1 = Expression.Parameter(typeof(T1));
            ParameterExpression parameter2 = Expression.Parameter(typeof(T2));
            ParameterExpression parameter3 = Expression.Parameter(typeof(T3));
            return
                Expression.Lambda<Func<T1, T2, T3, TResult>>(
                    Expression.New(constructor, parameter1, parameter2, parameter3), parameter1, parameter2,
                    parameter3).Compile();
        }

        return null;
    }

    /// <summary>
    /// Creates an expression to get the vlue of the Property.
    /// </summary>
    /// <example>
    /// var GetCustomerName = GetPropertyGetter(typeof(Customer).GetProperty("CustomerName"));
    /// object cust, result;
    /// result = GetCustomerName(cust);
    /// </example>
    public static Func<object, object> GetPropertyGetter(PropertyInfo property)
    {
        // The parameter is typed as object, so any instance fits one delegate shape. It is
        // converted to the declaring type before access, and the result is boxed back to object.
        ParameterExpression subjectParameter = Expression.Parameter(typeof(object), "target");

        // Properties of structs cannot be accessed without the objcet parameter being the correct type.
        return Expression.Lambda<Func<object, object>>(
            GetCastExpression(
                Expression.Property(GetCastExpression(subjectParameter, property.DeclaringType),
                    property), typeof(object)), subjectParameter).Compile();
    }

    /// <summary>
    /// Creates an expression to set the value of the Property.
    /// </summary>
    /// <example>
    /// var SetCustomerName = GetPropertySetter(typeof(Customer).GetProperty("CustomerName"));
    /// object cust, value;
    /// SetCustomerName(cust, value);
    /// </example>
    public static Action<object, object> GetPropertySetter(PropertyInfo property)
    {
        ParameterExpression subjectParameter = Expression.Parameter(typeof(object), "target");
        ParameterExpression valueParameter = Expression.Parameter(typeof(object), "value");
        UnaryExpression subjectCast = property.DeclaringType.IsValueType
            ? Expression.Unbox(subjectParameter, property.DeclaringType)
            : GetCastExpression(subjectParameter, property.DeclaringType);
        // Converting from object unboxes or casts, so a value of the wrong type throws
        // InvalidCastException when the setter runs.
        UnaryExpression valueCast = GetCastExpression(valueParameter, property.PropertyType);
        MemberExpression propertyExpression = Expression.Property(subjectCast, property);
        BinaryExpression assignExpression = Expression.Assign(propertyExpression, valueCast);
        Expression<Action<object, object>> setterExpression =
            Expression.Lambda<Action<object, object>>(assignExpression, subjectParameter, valueParameter);
        return setterExpression.Compile();
    }

    /// <summary>
    /// Creates an expression to get the Value of a Field.
    /// </summary>
    /// <example>
    /// var GetLastName = GetFieldGetter(typeof(Customer).GetField("CustomerName"));
    /// object cust, result;
    /// result = GetLastName(cust);
    /// </example>
    public static Func<object, object> GetFieldGetter(FieldInfo field)
    {
        ParameterExpression instanceParameter = Expression.Parameter(typeof(object), "target");

        // Fields of structs cannot be accessed without the objcet parameter being the correct type.
        return Expression.Lambda<Func<object, object>>(
            GetCastExpression(
                Expression.Field(
                    GetCastExpression(instanceParameter, field.DeclaringType), field), typeof(object)),
            instanceParameter).Compile();
    }

    /// <summary>
    /// Creates an expression to set the value of a Field.
    /// </summary>
    /// <example>
    /// var SetLastName = GetFieldSetter(typeof(Customer).GetField("CustomerName"));
    /// object cust, value;
    /// SetLastName(customer, value);
    /// </example>
    public static Action<object, object> GetFieldSetter(FieldInfo field)
    {
        ParameterExpression subjectParameter = Expression.Parameter(typeof(object), "target");
        ParameterExpression fieldValueParameter = Expression.Parameter(typeof(object), "value");
        // For a struct, the target is unboxed in place, so the assignment changes the boxed
        // target itself.
        UnaryExpression subjectCast = field.DeclaringType.IsValueType
            ? Expression.Unbox(subjectParameter, field.DeclaringType)
            : GetCastExpression(subjectParameter, field.DeclaringType);
        UnaryExpression fieldValueCast = GetCastExpression(fieldValueParameter, field.FieldType);
        MemberExpression fieldExpression = Expression.Field(subjectCast, field);
        BinaryExpression assignExpression = Expression.Assign(fieldExpression, fieldValueCast);
        Expression<Action<object, object>> setterExpression =
            Expression.Lambda<Action<object, object>>(assignExpression, subjectParameter, fieldValueParameter);
        return setterExpression.Compile();
    }

    /// <summary>
    /// Helper function to cast expressions
    /// </summary>
    private static UnaryExpression GetCastExpression(Expression expression, Type targetType)
    {
        return Expression.Convert(expression, targetType);
    }

    /// <summary>
    /// Creates an expression to convert a string into an enum with exceptions.
    /// </summary>
    /// <example>var Value=GetParseEnumDelegate(typeof(eNotifyTemplateContentType))("Markdown");</example>
    public static Func<string, object> GetParseEnumDelegate(Type tEnum)
    {
        ParameterExpression valueExpr = Expression.Parameter(typeof(string), "value");
        Type tObj = typeof(object);

        // This is the default branch. It throws a plain Exception for any string that matches no
        // member name.
        Expression enumConstructorExpr = Expression.Throw(Expression.New(typeof(Exception).GetConstructor(Array<Type>.Empty)));
        Expression convertToObjectExpr = Expression.Convert(
            Expression.Switch(
                tEnum,
                valueExpr,
                Expression.Block(tEnum, enumConstructorExpr, Expression.Default(tEnum)),
                null,
                Enum.GetValues(tEnum).Cast<object>().Select(v =>
                    Expression.SwitchCase(
                        Expression.Constant(
                            v
                        ), Expression.Constant(v.ToString())
                    )
                ).ToArray()
            ),
            tObj
        );
        // The switch result is boxed so that a single Func<string, object> works for any enum
        // type.
        Expression blockExpr = Expression.Block(tObj, convertToObjectExpr);
        Expression<Func<string, object>> lambda = Expression.Lambda<Func<string, object>>(blockExpr, valueExpr);

        return lambda.Compile();
    }

    /// <summary>
    /// Creates an expression to convert a string into an enum with exceptions.
    /// </summary>
    /// <example>var Value=GetParseEnumDelegate(typeof(eNotifyTemplateContentType))("Markdown");</example>
    public static Func<string, TEnum> GetParseEnumDelegate<TEnum>()
    {
        ParameterExpression valueExpr = Expression.Parameter(typeof(string), "value");
        Type tEnum = typeof(TEnum);

        Expression enumConstructorExpr = Expression.Throw(Expression.New(typeof(Exception).GetConstructor(Array<Type>.Empty)));
        Expression resultExpr =
            Expression.Switch(
                tEnum,
                valueExpr,
                Expression.Block(tEnum, enumConstructorExpr, Expression.Default(tEnum)),
                null,
                Enum.GetValues(tEnum).Cast<object>().Select(v =>
                    Expression.SwitchCase(
                        Expression.Constant(
                            v
                        ), Expression.Constant(v.ToString())
                    )
                ).ToArray()
            );
        // The generic version returns TEnum directly and has no boxing step.
        Expression blockExpr = Expression.Block(tEnum, resultExpr);
        Expression<Func<string, TEnum>> lambda = Expression.Lambda<Func<string, TEnum>>(blockExpr, valueExpr);

        return lambda.Compile();
    }
}
