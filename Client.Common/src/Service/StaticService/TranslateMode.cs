namespace Client.Service.StaticService
{
    /// <summary>
    /// The translation mode the user chose: Translation, Machine or Sentence in the translate
    /// window; None, ZuhuiK or QianKun for exports of history files.
    /// </summary>
    public enum TranslateMode
    {
        Translation,
        Machine,
        Sentence,
        None,
        ZuhuiK,
        QianKun
    }
}
