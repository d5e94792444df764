// Stand-in for the maker's data buffers (NationalInstruments.DataInfrastructure): working
// replacements backed by arrays. A writable buffer is filled through its array indexer and handed
// on, read-only, by MakeReadable.
namespace NationalInstruments.DataInfrastructure
{
    /// <summary>
    /// The unit of the values in a buffer.
    /// </summary>
    public sealed class Unit
    {
        private Unit()
        {
        }

        /// <summary>
        /// Gets the unit of values that have none.
        /// </summary>
        public static Unit None { get; } = new Unit();
    }

    /// <summary>
    /// A read-only buffer of values.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public class Buffer<T>
    {
        private readonly T[] _values;

        internal Buffer(T[] values)
        {
            _values = values;
        }

        /// <summary>
        /// Gets the number of values.
        /// </summary>
        public int Count => _values.Length;

        /// <summary>
        /// Gets the value at an index.
        /// </summary>
        public T this[int index] => _values[index];
    }

    /// <summary>
    /// Writes into the array behind a buffer.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public struct ArrayIndexer<T>
    {
        private readonly T[] _values;

        internal ArrayIndexer(T[] values)
        {
            _values = values;
        }

        /// <summary>
        /// Gets or sets the value at an index.
        /// </summary>
        public T this[int index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }
    }

    /// <summary>
    /// A buffer of values that can still be written.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public class WritableBuffer<T>
    {
        private readonly T[] _values;

        internal WritableBuffer(int count)
        {
            _values = new T[count];
        }

        /// <summary>
        /// Gets an indexer over the array behind the buffer; this buffer always has one.
        /// </summary>
        /// <returns>The indexer.</returns>
        public ArrayIndexer<T>? TryGetArrayIndexer()
        {
            return new ArrayIndexer<T>(_values);
        }

        /// <summary>
        /// Hands on the values written so far as a read-only buffer.
        /// </summary>
        /// <returns>The read-only buffer.</returns>
        public Buffer<T> MakeReadable()
        {
            return new Buffer<T>(_values);
        }
    }

    /// <summary>
    /// Hands out buffers.
    /// </summary>
    public sealed class BufferPool
    {
        private BufferPool()
        {
        }

        /// <summary>
        /// Gets the shared pool.
        /// </summary>
        public static BufferPool Default { get; } = new BufferPool();

        /// <summary>
        /// Gets a writable buffer of the given number of values.
        /// </summary>
        /// <typeparam name="T">The type of the values.</typeparam>
        /// <param name="count">The number of values.</param>
        /// <param name="unit">The unit of the values.</param>
        /// <returns>The buffer.</returns>
        public WritableBuffer<T> GetWritableBuffer<T>(int count, Unit unit)
        {
            return new WritableBuffer<T>(count);
        }
    }
}
