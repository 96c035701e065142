CREATE DATABASE IF NOT EXISTS PGWB;
USE PGWB;

CREATE TABLE IF NOT EXISTS PGFundTransferRequest (
    TxnId VARCHAR(50),
    RequestQuery TEXT,
    QsField16 VARCHAR(100),
    BankId VARCHAR(20),
    QsField12 VARCHAR(100),
    RequestedAt DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE OR REPLACE PROCEDURE stp_PGInsertFundTransferRequest(IN p_TxnId VARCHAR(50), IN p_RequestQuery TEXT,
    IN p_QsField16 VARCHAR(100), IN p_BankId VARCHAR(20), IN p_QsField12 VARCHAR(100))
    INSERT INTO PGFundTransferRequest (TxnId, RequestQuery, QsField16, BankId, QsField12)
    VALUES (p_TxnId, p_RequestQuery, p_QsField16, p_BankId, p_QsField12);

CREATE USER IF NOT EXISTS pgwb@localhost IDENTIFIED BY 'pgwb';
GRANT EXECUTE ON PGWB.* TO pgwb@localhost;
