using Exortech.NetReflector;
using Microsoft.Extensions.Configuration;

namespace Tormera.Common.NameHandling
{
	/// <summary>
	/// Constant name you want to set to each piece of data.
	/// </summary>
	[ReflectorType("ConstantEntryNameHandler")]
	public class ConstantEntryNameHandler : NestedNameHandlerBase, IConstantEntryNameHandler
	{
		/// <summary>
		/// Returned unchanged as this handler's local part; a null name contributes nothing to the
		/// concatenated result.
		/// </summary>
		private string _localName;

		/// <summary>Initializes a new instance of the <see cref="ConstantEntryNameHandler"/> class.</summary>
		public ConstantEntryNameHandler() : base( null ){ }

		/// <summary>Initializes a new instance of the <see cref="ConstantEntryNameHandler"/> class.</summary>
		public ConstantEntryNameHandler(string name) : this( null, name ) { }

		/// <summary>Initializes a new instance of the <see cref="ConstantEntryNameHandler"/> class.</summary>
		public ConstantEntryNameHandler(INameHandler innerHandler) : this( innerHandler, string.Empty ) { }

		/// <summary>Initializes a new instance of the <see cref="ConstantEntryNameHandler"/> class.</summary>
		public ConstantEntryNameHandler(INameHandler innerHandler, string name) : base(innerHandler)
		{
			// The parameterless and inner-handler constructors leave this null or empty, so the
			// handler adds nothing unless LocalName is set by configuration.
			_localName = name;
		}

		/// <summary>Gets the local file name.</summary>
		/// <param name="parameters">The parameters.</param>
		protected override string LocalFileName(IParameterResolver parameters)
		{
			// This just returns the constant specified
			return _localName;
		}

		/// <summary>Gets or sets the name</summary>
		[ReflectorProperty("LocalName")]
		public string LocalName
		{
			// The configuration property reads and writes the same field the constructors set.
			get => _localName;
			set => _localName = value;
		}

	}
}
