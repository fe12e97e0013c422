// Stand-in for the query results of the Realm .NET database. Results are live: each enumeration or
// execution runs over a fresh copy of the store's current rows (so rows may be removed while a
// result is iterated), each commit that changes the store raises CollectionChanged (a reset) on
// them, and a null link or null string inside a condition makes that condition not match instead
// of throwing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace Realms
{
	internal interface IRealmRoot
	{
		/// <summary>The rows of the moment, as a LINQ-to-objects query.</summary>
		Expression Snapshot();

		RealmStore Store { get; }
	}

	internal interface IRealmListener
	{
		void StoreChanged();
	}

	internal class RealmQuery<T> : IOrderedQueryable<T>, INotifyCollectionChanged, IRealmListener
	{
		private readonly List<(NotifyCollectionChangedEventHandler Handler, SynchronizationContext Context)> m_Handlers = new List<(NotifyCollectionChangedEventHandler, SynchronizationContext)>();
		private bool m_Listening;

		public RealmQuery(Expression expression)
		{
			Expression = expression ?? Expression.Constant(this);
		}

		public Type ElementType => typeof(T);

		public Expression Expression { get; }

		public IQueryProvider Provider => RealmQueryProvider.Instance;

		public virtual IEnumerator<T> GetEnumerator()
		{
			return RealmQueryProvider.Objects.CreateQuery<T>(RealmQueryProvider.Prepare(Expression)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		/// <summary>
		/// A reset after each commit that changes the store of the queried rows, delivered on the
		/// SynchronizationContext of the thread that added the handler (without one, on the committing
		/// thread). The store holds the result weakly, the result its handlers strongly.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged
		{
			add
			{
				lock (m_Handlers)
				{
					if (!m_Listening)
						new StoreFinder(this).Visit(Expression);
					m_Listening = true;
					m_Handlers.Add((value, SynchronizationContext.Current));
				}
			}
			remove
			{
				lock (m_Handlers)
				{
					int index = m_Handlers.FindLastIndex(h => h.Handler == value);
					if (index >= 0)
						m_Handlers.RemoveAt(index);
				}
			}
		}

		void IRealmListener.StoreChanged()
		{
			var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
			List<(NotifyCollectionChangedEventHandler Handler, SynchronizationContext Context)> handlers;
			lock (m_Handlers)
				handlers = m_Handlers.ToList();
			foreach (var (handler, context) in handlers)
			{
				if (context != null)
					context.Post(_ => handler(this, args), null);
				else
					handler(this, args);
			}
		}

		/// <summary>Registers the result with the store of each root in its expression.</summary>
		private sealed class StoreFinder : ExpressionVisitor
		{
			private readonly IRealmListener m_Listener;

			public StoreFinder(IRealmListener listener) => m_Listener = listener;

			protected override Expression VisitConstant(ConstantExpression node)
			{
				(node.Value as IRealmRoot)?.Store.Listen(m_Listener);
				return node;
			}
		}
	}

	/// <summary>All rows of one class.</summary>
	internal sealed class RealmResults<T> : RealmQuery<T>, IRealmRoot
	{
		private readonly Type m_Type;

		public RealmResults(RealmStore store, Type type) : base(null)
		{
			Store = store;
			m_Type = type;
		}

		public RealmStore Store { get; }

		public Expression Snapshot() => Expression.Constant(Store.Rows<T>(m_Type).AsQueryable(), typeof(IQueryable<T>));

		public override IEnumerator<T> GetEnumerator() => Store.Rows<T>(m_Type).GetEnumerator();
	}

	internal sealed class RealmQueryProvider : IQueryProvider
	{
		public static readonly RealmQueryProvider Instance = new RealmQueryProvider();

		/// <summary>LINQ to objects, which runs the prepared expressions.</summary>
		public static readonly IQueryProvider Objects = Enumerable.Empty<object>().AsQueryable().Provider;

		public IQueryable CreateQuery(Expression expression)
		{
			var elementType = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
				.First(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IQueryable<>)).GetGenericArguments()[0];
			return (IQueryable)Activator.CreateInstance(typeof(RealmQuery<>).MakeGenericType(elementType), expression);
		}

		public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new RealmQuery<TElement>(expression);

		public object Execute(Expression expression) => Objects.Execute(Prepare(expression));

		public TResult Execute<TResult>(Expression expression) => Objects.Execute<TResult>(Prepare(expression));

		public static Expression Prepare(Expression expression)
		{
			return new NullSafeRewriter().Visit(new RootReplacer().Visit(expression));
		}

		private sealed class RootReplacer : ExpressionVisitor
		{
			protected override Expression VisitConstant(ConstantExpression node)
			{
				return node.Value is IRealmRoot root ? root.Snapshot() : node;
			}
		}

		/// <summary>
		/// Each condition in a lambda (the parts joined by &amp;&amp;, || and !) first checks that the
		/// objects it reads members of or calls methods on are not null, and is false otherwise; a
		/// value lambda (e.g. a sort key) gives the default value then.
		/// </summary>
		private sealed class NullSafeRewriter : ExpressionVisitor
		{
			protected override Expression VisitLambda<TDelegate>(Expression<TDelegate> node)
			{
				var body = Visit(node.Body);
				return node.Update(body.Type == typeof(bool) ? GuardCondition(body) : Guard(body), node.Parameters);
			}

			private static Expression GuardCondition(Expression expression)
			{
				if (expression is BinaryExpression binary && binary.Method == null && (binary.NodeType == ExpressionType.AndAlso || binary.NodeType == ExpressionType.OrElse))
					return binary.Update(GuardCondition(binary.Left), binary.Conversion, GuardCondition(binary.Right));
				if (expression is UnaryExpression unary && unary.Method == null && unary.NodeType == ExpressionType.Not && unary.Type == typeof(bool))
					return unary.Update(GuardCondition(unary.Operand));
				return Guard(expression);
			}

			private static Expression Guard(Expression expression)
			{
				var targets = new TargetCollector();
				targets.Visit(expression);
				if (targets.Targets.Count == 0)
					return expression;
				var test = targets.Targets
					.Select(t => (Expression)Expression.NotEqual(Expression.Convert(t, typeof(object)), Expression.Constant(null)))
					.Aggregate(Expression.AndAlso);
				return expression.Type == typeof(bool) ? Expression.AndAlso(test, expression) : Expression.Condition(test, expression, Expression.Default(expression.Type));
			}
		}

		/// <summary>The objects whose members are read or methods called, innermost first; nested lambdas are left to themselves.</summary>
		private sealed class TargetCollector : ExpressionVisitor
		{
			public readonly List<Expression> Targets = new List<Expression>();

			protected override Expression VisitLambda<TDelegate>(Expression<TDelegate> node) => node;

			protected override Expression VisitMember(MemberExpression node)
			{
				base.VisitMember(node);
				Add(node.Expression);
				return node;
			}

			protected override Expression VisitMethodCall(MethodCallExpression node)
			{
				base.VisitMethodCall(node);
				Add(node.Object ?? (node.Method.DeclaringType == typeof(StringExtensions) ? node.Arguments[0] : null));
				return node;
			}

			private void Add(Expression target)
			{
				if (target != null && !target.Type.IsValueType && !(target is ParameterExpression) && !(target is ConstantExpression))
					Targets.Add(target);
			}
		}
	}
}
