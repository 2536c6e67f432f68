-- The counters behind the document numbers (CommonMethodDA.GenNextNumStr).
CREATE TABLE IF NOT EXISTS NCOUNTER (
    KEY_NAME  VARCHAR(60) NOT NULL PRIMARY KEY,
    KEY_COUNT BIGINT NOT NULL DEFAULT 0
);
