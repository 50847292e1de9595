using RnD.Common.Enums;

namespace IntegrationKSSS.Models
{
    /// <summary>
    ///     Интерфейс словаря сообщений.
    /// </summary>
    /// <typeparam name="TRu"> Язык сообщения: Русский </typeparam>
    /// <typeparam name="TEng"> Язык сообщения: Английский </typeparam>
    /// <typeparam name="TType"> Тип сообщения </typeparam>
    public interface IMessage<out TRu, out TEng, out TType>
    {
        /// <summary>
        ///     Cообщение на русском языке.
        /// </summary>
        public TRu Rus { get; }

        /// <summary>
        ///     Cообщение на английском языке.
        /// </summary>
        public TEng Eng { get; }

        /// <summary>
        ///     Тип сообщения.
        /// </summary>
        public TType Type { get; }
    }

    /// <inheritdoc />
    public record MessageList<TRu, TEng, TType>(TRu Rus, TEng Eng, TType Type) : IMessage<TRu, TEng, TType>;

    /// <summary>
    ///     Словарь сообщений.
    /// </summary>
    public static class MessageList
    {
        /// <summary>
        ///     Объект не является спецификацией.
        /// </summary>
        public static readonly dynamic ObjectNotSpecification = new MessageList<string, string, MessageType>(
            "Объект не является спецификацией",
            "The object is not a specification",
            MessageType.Error);

        /// <summary>
        ///     Отсутствует KSSS инфокарта.
        /// </summary>
        public static readonly dynamic KsssInfoCardMissing = new MessageList<string, string, MessageType>(
            "Отсутствует KSSS инфокарта",
            "The KSSS info card is missing",
            MessageType.Error);

        /// <summary>
        ///     Файл успешно сохранен.
        /// </summary>
        public static readonly dynamic KsssSaved = new MessageList<string, string, MessageType>(
            "Файл успешно сохранен",
            "Successfully saved file",
            MessageType.Done);
    }
}
