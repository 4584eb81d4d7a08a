/*
 * Holds a payment result; IsSuccess is true only when ResultStatus equals 9000.
 */
namespace solmetra.cn.services;

public class AlipayResult
{
    public int ResultStatus { get; set; }
    public string Result { get; set; }
    public string Memo { get; set; }
    public bool IsSuccess => ResultStatus == 9000;
}
